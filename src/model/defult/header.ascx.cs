namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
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
                this.Headinformation();
                this.Language();
                this.ReadXml();
                this.Column();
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
        
        private void Headinformation() {
            string temp_connection = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            logo = talrafen.MasterPage.Headimage(temp_connection, language_ID);
            headinformation = talrafen.MasterPage.Headinformation(temp_connection, language_ID);
            languageinf = talrafen.MasterPage.Languageinformation(temp_connection, this.GetUrl());
            string[] split;
            char[] Split = new char[1];
            Split[0] = '^';
            split = headinformation.Split(Split);
            string _phone;
            char[] DP = new char[1];
            DP[0] = ',';
            _phone = talrafen.common.ToDBC(split[2]).Split(DP)[0];
            phone = _phone;
            char[] SplitEmail = new char[1];
            SplitEmail[0] = '^';
            _phone = talrafen.common.ToDBC(headinformation.Split(SplitEmail)[1]);
            char[] DS = new char[1];
            DS[0] = ',';
            _phone = _phone.Split(DS)[0];
            email = _phone;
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
        
        private void Column() {
            string temp_connection = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            columnlist = new System.Collections.ArrayList();
            columnlist = talrafen.MasterPage.Columncategoryinfmation(temp_connection, language_ID);
        }
        
        protected string SkinDir() {
            return talrafen.common.GetSkinDir(Server.MapPath(".") + "/config.xml");
        }
    }
}
