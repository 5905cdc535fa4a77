namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    
    
    public class model_defult_header : System.Web.UI.UserControl {
        protected string logo;
        
        protected string headinformation;
        
        protected System.Collections.ArrayList languageinf;
        
        protected string language_ID;
        
        protected string language_dir;
        
        protected System.Xml.XmlDocument language_xml;
        
        protected System.Collections.ArrayList columnlist;
        
        protected string columnid;
        
        protected string phone;
        
        protected string email;
        
        public string column {
            get {
                return columnid;
            }
            set {
                columnid = value;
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
                this.Headinformation();
                this.Language();
                this.ReadXml();
                this.Column();
            }
        }
        
        protected string GetUrl() {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            return talrafen.common.Geturl(connStr).TrimEnd('/');
        }
        
        private void Headinformation() {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            logo = talrafen.MasterPage.Headimage(connStr, language_ID);
            headinformation = talrafen.MasterPage.Headinformation(connStr, language_ID);
            languageinf = talrafen.MasterPage.Languageinformation(connStr, this.GetUrl());
            string[] split = headinformation.Split('^');
            phone = talrafen.common.ToDBC(split[2]).Split(',')[0];
            email = talrafen.common.ToDBC(headinformation.Split('^')[1]);
            email = email.Split(',')[0];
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
        
        private void Column() {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            columnlist = talrafen.MasterPage.Columncategoryinfmation(connStr, language_ID);
        }
        
        protected string SkinDir() {
            return talrafen.common.GetSkinDir(Server.MapPath(".") + "/config.xml");
        }
    }
}
