/// <summary>The namespace that pages name in a using (nothing of it is called).</summary>
namespace Payroll { }
