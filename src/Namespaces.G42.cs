// G42: namespaces that the attendance report pages import without using any of their types.
namespace BasicFunctionaliy { }
namespace Payroll_SmartX.Base { }
