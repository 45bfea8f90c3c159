using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

/// <summary>A small Web Forms client for the running site: keeps cookies, follows redirects, posts forms back.</summary>
public class SiteClient : IDisposable
{
    public static readonly Uri Base = new Uri("http://127.0.0.1:8080/");
    readonly HttpClient http;
    public string Html { get; private set; } = "";
    public Uri Url { get; private set; } = Base;
    public HttpStatusCode Status { get; private set; }
    /// <summary>The last answer's body as sent (a workbook's bytes).</summary>
    public byte[] Bytes { get; private set; }

    public SiteClient()
    {
        var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true };
        http = new HttpClient(handler) { BaseAddress = Base, Timeout = TimeSpan.FromMinutes(3) };
        // As a browser does: the error page reads the user agent.
        http.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (X11; Linux x86_64) Firefox/128.0");
    }

    public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

    /// <summary>The posted name of the last page's control <paramref name="id"/> (a pattern: the id as it ends the name), or "".</summary>
    public static string Field(SiteClient web, string id) => Regex.Match(web.Html, "name=\"((?:[^\"]*\\$)?" + id + ")\"").Groups[1].Value;

    /// <summary>The posted names of the last page's controls, each paired with its value: id, value, id, value ...</summary>
    public static Dictionary<string, string> Fields(SiteClient web, params string[] idValue)
    {
        var fields = new Dictionary<string, string>();
        for (int i = 0; i < idValue.Length; i += 2) fields[Field(web, idValue[i])] = idValue[i + 1];
        return fields;
    }

    /// <summary>Posts the last page's form (or first GETs <paramref name="path"/>) with its current values, overlaid by <paramref name="fields"/>; with <paramref name="files"/> (field: file name, content) as multipart/form-data.</summary>
    public string PostBack(string path = null, IDictionary<string, string> fields = null, string eventTarget = null, string submitButton = null, string eventArgument = "",
        IDictionary<string, (string name, byte[] data)> files = null)
    {
        if (path != null && !Url.AbsolutePath.Equals(new Uri(Base, path).AbsolutePath, StringComparison.OrdinalIgnoreCase)) Get(path);
        var form = FormValues(Html);
        if (fields != null) foreach (var f in fields) form[f.Key] = f.Value;
        form["__EVENTTARGET"] = eventTarget ?? "";
        form["__EVENTARGUMENT"] = eventTarget != null ? eventArgument : "";
        if (submitButton != null) form[submitButton] = Attr(Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(submitButton) + "\"[^>]*>").Value, "value") ?? submitButton;
        var action = Attr(Regex.Match(Html, "<form[^>]*>", RegexOptions.IgnoreCase).Value, "action");
        var target = string.IsNullOrEmpty(action) ? Url : new Uri(Url, WebUtility.HtmlDecode(action));
        // Encoded here: FormUrlEncodedContent refuses a value over 65519 characters (a large view state).
        HttpContent content = new StringContent(string.Join("&", form.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))),
            System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
        if (files != null)
        {
            var multi = new MultipartFormDataContent();
            foreach (var f in form) multi.Add(Part(new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(f.Value)), f.Key, null));
            foreach (var f in files) multi.Add(Part(new ByteArrayContent(f.Value.data), f.Key, f.Value.name));
            content = multi;
        }
        return Send(new HttpRequestMessage(HttpMethod.Post, target) { Content = content });
    }

    static HttpContent Part(HttpContent part, string name, string fileName)
    {
        part.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"" + name + "\"", FileName = fileName == null ? null : "\"" + fileName + "\"" };
        return part;
    }

    /// <summary>GETs an answer aside, as a page's script does: the last page (Html, Url) stays for the next postback.</summary>
    public string Fetch(string path) => http.GetStringAsync(path).GetAwaiter().GetResult();

    /// <summary>Posts form fields aside, as a page's script does (the last page stays): name, value, name, value ...</summary>
    public string PostForm(string path, params string[] nameValue) =>
        http.PostAsync(path, new FormUrlEncodedContent(Enumerable.Range(0, nameValue.Length / 2).Select(i => new KeyValuePair<string, string>(nameValue[2 * i], nameValue[2 * i + 1]))))
            .GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult();

    /// <summary>Posts JSON aside, as a script service's caller does (the last page stays).</summary>
    public string PostJson(string path, string json) =>
        http.PostAsync(path, new StringContent(json, System.Text.Encoding.UTF8, "application/json")).GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult();

    /// <summary>Opens the login page and signs in.</summary>
    public string Login(string user, string password)
    {
        Get("Index.aspx");
        return PostBack(null, new Dictionary<string, string> { { "txtUserName", user }, { "txtPassword", password } }, submitButton: "btnLogin");
    }

    string Send(HttpRequestMessage request)
    {
        using (var response = http.SendAsync(request).GetAwaiter().GetResult())
        {
            Status = response.StatusCode;
            Url = response.RequestMessage.RequestUri;
            Bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            Html = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            return Html;
        }
    }

    /// <summary>The current values of a page's inputs (text, hidden, password, checked boxes/radios), selects and textareas, by name.</summary>
    public static Dictionary<string, string> FormValues(string html)
    {
        var values = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(html, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
        {
            string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLowerInvariant();
            if (name == null || type == "submit" || type == "button" || type == "image" || type == "file" || type == "reset") continue;
            if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(m.Value, "\\schecked\\b", RegexOptions.IgnoreCase)) continue;
            values[name] = Attr(m.Value, "value") ?? (type == "checkbox" || type == "radio" ? "on" : "");
        }
        foreach (Match m in Regex.Matches(html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            var name = Attr(m.Groups[1].Value, "name");
            if (name == null) continue;
            var options = Regex.Matches(m.Groups[2].Value, "<option\\b([^>]*)>(.*?)</option>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Cast<Match>().ToList();
            var chosen = options.FirstOrDefault(o => Regex.IsMatch(o.Groups[1].Value, "\\sselected\\b", RegexOptions.IgnoreCase)) ?? options.FirstOrDefault();
            if (chosen != null) values[name] = Attr(chosen.Groups[1].Value, "value") ?? WebUtility.HtmlDecode(chosen.Groups[2].Value.Trim());
        }
        foreach (Match m in Regex.Matches(html, "<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
        {
            var name = Attr(m.Groups[1].Value, "name");
            if (name != null) values[name] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
        }
        return values;
    }

    /// <summary>An attribute's decoded value in a tag, or null.</summary>
    public static string Attr(string tag, string name)
    {
        var m = Regex.Match(tag, "\\s" + name + "\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s>]+))", RegexOptions.IgnoreCase);
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
    }

    public void Dispose() => http.Dispose();
}
