using System;
using System.Collections;
using System.Data;
using DataAccessLayer;

/// <summary>G33: the payslip report's payroll figures per employee and the saved payslips.</summary>
public partial class PayrollConfigurationEventData
{
}
