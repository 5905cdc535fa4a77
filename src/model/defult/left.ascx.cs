namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    
    
    public class model_defult_left : System.Web.UI.UserControl {
        protected string category_list;
        
        protected string search;
        
        protected string linkman;
        
        protected string language_ID;
        
        protected string language_dir;
        
        protected string phone;
        
        protected string email;
        
        protected System.Collections.ArrayList columnlist;
        
        protected string columnid;
        
        protected string columnname;
        
        protected System.Xml.XmlDocument language_xml;
        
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
                this.Language();
                this.LeftInformation();
                this.GetChildColumn();
                this.ReadXml();
            }
        }
        
        protected string GetUrl() {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            return talrafen.common.Geturl(connStr).TrimEnd('/');
        }
        
        private void GetChildColumn() {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            columnname = talrafen.MasterPage.Getcolumnname(connStr, columnid, language_ID);
            columnlist = talrafen.MasterPage.Getchildcolumn(connStr, columnid, language_ID);
        }
        
        private void LeftInformation() {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            category_list = talrafen.MasterPage.Categorylist(connStr, language_ID, "0", 1);
            linkman = talrafen.MasterPage.Linkman(connStr, language_ID);
            search = talrafen.MasterPage.Searchlist(connStr, language_ID);
            phone = talrafen.common.ToDBC(linkman.Split('^')[1]);
            phone = phone.Replace(",", "</span></li><li><p>&nbsp;</p><span>");
            email = talrafen.common.ToDBC(linkman.Split('^')[2]);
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
        
        protected string SkinDir() {
            return talrafen.common.GetSkinDir(Server.MapPath(".") + "/config.xml");
        }
    }
}
