namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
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
            string temp_connection = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            string _url;
            char[] URL = new char[1];
            URL[0] = '/';
            _url = talrafen.common.Geturl(temp_connection);
            return _url.TrimEnd(URL);
        }
        
        private void GetChildColumn() {
            string temp_connection = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            columnname = talrafen.MasterPage.Getcolumnname(temp_connection, columnid, language_ID);
            columnlist = new System.Collections.ArrayList();
            columnlist = talrafen.MasterPage.Getchildcolumn(temp_connection, columnid, language_ID);
        }
        
        private void LeftInformation() {
            string temp_connection = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            category_list = talrafen.MasterPage.Categorylist(temp_connection, language_ID, "0", 1);
            linkman = talrafen.MasterPage.Linkman(temp_connection, language_ID);
            search = talrafen.MasterPage.Searchlist(temp_connection, language_ID);
            string _phone;
            char[] Split = new char[1];
            Split[0] = '^';
            _phone = talrafen.common.ToDBC(linkman.Split(Split)[1]);
            _phone = _phone.Replace(",", "</span></li><li><p>&nbsp;</p><span>");
            phone = _phone;
            string _email;
            char[] SplitEmail = new char[1];
            SplitEmail[0] = '^';
            _email = talrafen.common.ToDBC(linkman.Split(SplitEmail)[2]);
            char[] DS = new char[1];
            DS[0] = ',';
            _email = _email.Split(DS)[0];
            email = _email;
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
        
        protected string SkinDir() {
            return talrafen.common.GetSkinDir(Server.MapPath(".") + "/config.xml");
        }
    }
}
