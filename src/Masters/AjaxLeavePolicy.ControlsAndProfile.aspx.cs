#pragma warning disable 1591

    /// <summary>
    ///Masters_AjaxLeavePolicy 的 ASP.NET 应用程序核心代码
    ///</summary>
    
    // 注意: 对于任何更改，请不要直接修改此类，
    // 请改而修改“AjaxLeavePolicy.aspx.cs.cs”或者
    // 相应的代码隐藏文件(如果它不存在，另外创建一个)。
    public partial class Masters_AjaxLeavePolicy : global::Base.BasePage, System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        ///form1 控件。
        ///</summary>
        ///<remarks>
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        ///获取应用程序的全局化配置文件。
        ///</summary>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException if the context profile is not a
                // DefaultProfile, so a profile set to another type makes this property fail.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///获取 global_asax 的默认应用程序。
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // global_asax, so this property fails in that case.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
    }
