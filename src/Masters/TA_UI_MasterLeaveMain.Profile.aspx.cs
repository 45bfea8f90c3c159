    public partial class Master_TA_UI_MasterLeaveMain : global::Base.BasePage, global::System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// Casts the request's profile to the default profile type so page code can read it without
        /// its own cast.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returns the running application as the typed global application class; the direct cast
        /// throws if it is another type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
    }
