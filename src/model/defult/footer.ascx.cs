namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    
    
    public class model_defult_footer : System.Web.UI.UserControl {
        protected string collect;
        
        protected string footinformation;
        
        protected string friendlylink;
        
        protected string language_ID;
        
        protected string language_dir;
        
        protected System.Xml.XmlDocument language_xml;
        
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
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            return talrafen.common.Geturl(connStr).TrimEnd('/');
        }
        
        private void FootInfromation() {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            collect = talrafen.MasterPage.Foothref(connStr, language_ID);
            footinformation = talrafen.MasterPage.Footinformation(connStr, language_ID);
            friendlylink = talrafen.MasterPage.Firendlylinkinformation(connStr);
        }
        
        private void Language() {
            if ((string.IsNullOrEmpty(language_ID) == false)) {
                string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
                language_dir = talrafen.common.GetLnaguageDir(connStr, language_ID);
            }
        }
        
        private void ReadXml() {
            language_xml = new System.Xml.XmlDocument();
            language_xml.Load(Server.MapPath("~") + "/language/" + language_dir + "/language.xml");
        }
    }
}
