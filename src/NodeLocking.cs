using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

/// <summary>Ties a licence to this machine: its network (MAC) addresses, and the node id a licence request carries.</summary>
public class NodeLocking
{
    static string[] Addresses()
    {
        return NetworkInterface.GetAllNetworkInterfaces().Select(n => n.GetPhysicalAddress().ToString()).Where(a => a != "").ToArray();
    }

    /// <summary>The address itself when one of this machine's adapters has it, else this machine's first address (empty when it has none).</summary>
    public string VerifyMACAddress(string macAddress)
    {
        string[] own = Addresses();
        return own.Contains(macAddress) ? macAddress : own.FirstOrDefault() ?? "";
    }

    /// <summary>A licence request's content: the details with this machine's name and addresses, encrypted with the pass phrase.</summary>
    public string GetEncryptedNodeId(string key, string details)
    {
        return Encryption.Encrypt(details + "#" + Environment.MachineName + "#" + string.Join(",", Addresses()), key);
    }
}

/// <summary>Writes a text file (a licence request) at FileName.</summary>
public class Logger
{
    public string FileName { get; set; }

    public void Write(string text)
    {
        File.WriteAllText(FileName, text);
    }
}

/// <summary>The dongle reader, for sites licensed by a dongle ("LicenseKey" UniKeyDongle or HaspDongle); this site's key is a licence file.</summary>
public class DongleAuthentication
{
}
