namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class model_defult_footer : System.Web.UI.UserControl {
        protected string collect;
        
        protected string footinformation;
        
        protected string friendlylink;
        
        protected string language_ID;
        
        protected string language_dir;
        
        protected System.Xml.XmlDocument language_xml;
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        public string language {
            get {
                return language_ID;
            }
            set {
                language_ID = value;
            }
        }
        
        protected void Page_Load(object sender, System.EventArgs e) {
            if ((!this.IsPostBack)) {
                this.FootInfromation();
                this.Language();
                this.ReadXml();
            }
        }
        
        protected string GetUrl() {
            string temp_connection = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            string _url;
            char[] URL = new char[1];
            URL[0] = '/';
            _url = talrafen.common.Geturl(temp_connection);
            return _url.TrimEnd(URL);
        }
        
        private void FootInfromation() {
            string temp_connection = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            collect = talrafen.MasterPage.Foothref(temp_connection, language_ID);
            footinformation = talrafen.MasterPage.Footinformation(temp_connection, language_ID);
            friendlylink = talrafen.MasterPage.Firendlylinkinformation(temp_connection);
        }
        
        private void Language() {
            if ((string.IsNullOrEmpty(language_ID) == false)) {
                string connection = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
                language_dir = talrafen.common.GetLnaguageDir(connection, language_ID);
            }
        }
        
        private void ReadXml() {
            language_xml = new System.Xml.XmlDocument();
            language_xml.Load(Server.MapPath("~") + "/language/" + language_dir + "/language.xml");
        }
    }
}
