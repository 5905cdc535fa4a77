CREATE TABLE [advert] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [name] varchar(255) NULL,
  [type] int NULL,
  [filepath] varchar(255) NULL,
  [link] varchar(255) NULL,
  [languageid] int NULL,
  [ordernumber] int NULL,
  [state] bit NOT NULL DEFAULT (1),
  [updatatime] datetime NULL
)
GO
CREATE TABLE [category] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [parentid] int NULL,
  [picture] varchar(255) NULL,
  [state] bit NOT NULL DEFAULT (1),
  [updatatime] datetime NULL
)
GO
CREATE TABLE [category_desc] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [categoryid] int NULL,
  [languageid] int NULL,
  [name] varchar(255) NULL,
  [summary] text NULL,
  [description] text NULL,
  [ordernumber] int NULL,
  [titlemark] varchar(1000) NULL,
  [keywordsmark] varchar(1000) NULL,
  [descriptionmark] varchar(1000) NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [columncategory] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [parentid] int NULL,
  [cate_type] int NULL DEFAULT (1),
  [state] bit NOT NULL DEFAULT (1),
  [type] int NULL,
  [manage_link] varchar(255) NULL,
  [flag] varchar(255) NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [columncategory_desc] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [columncategoryid] int NULL,
  [languageid] int NULL,
  [name] nvarchar(255) NULL,
  [description] ntext NULL,
  [ordernumber] int NULL,
  [titlemark] nvarchar(1000) NULL,
  [keywordsmark] nvarchar(1000) NULL,
  [descriptionmark] nvarchar(1000) NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [columncategoryinf] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [columncategoryid] int NULL,
  [picture] varchar(255) NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [columncategoryinf_desc] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [columncategoryinfid] int NULL,
  [languageid] int NULL,
  [title] varchar(255) NULL,
  [summary] text NULL,
  [description] text NULL,
  [titlemark] varchar(1000) NULL,
  [keywordsmark] varchar(1000) NULL,
  [descriptionmark] text NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [company] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [logo] varchar(255) NULL,
  [registrationtime] varchar(255) NULL,
  [website] varchar(255) NULL,
  [postcode] varchar(255) NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [company_desc] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [companyid] int NULL,
  [languageid] int NULL,
  [name] varchar(255) NULL,
  [type] varchar(255) NULL,
  [products] varchar(255) NULL,
  [address] varchar(255) NULL,
  [peoples] varchar(255) NULL,
  [brand] varchar(255) NULL,
  [certificate] varchar(255) NULL,
  [annualsales] varchar(255) NULL,
  [marketplace] varchar(255) NULL,
  [exportscale] varchar(255) NULL,
  [milladdress] varchar(255) NULL,
  [millsize] varchar(255) NULL,
  [summary] text NULL,
  [introduce] text NULL,
  [titlemark] varchar(1000) NULL,
  [keywordsmark] varchar(1000) NULL,
  [descriptionmark] varchar(1000) NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [config] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [website] varchar(255) NULL,
  [fea_productnum] int NULL,
  [new_productnum] int NULL,
  [other_productnum] int NULL,
  [viewstyle] int NULL,
  [bigimg_width] int NULL,
  [bigimg_height] int NULL,
  [smallimg_width] int NULL,
  [smallimg_height] int NULL,
  [watermark_pic] varchar(255) NULL,
  [watermark_location] int NULL,
  [transparency] int NULL,
  [flow_code] text NULL,
  [serialnumber] varchar(255) NULL,
  [companyname] varchar(255) NULL,
  [version] varchar(255) NULL,
  [enable_gzip] bit NULL DEFAULT (0),
  [cache_time] int NULL,
  [email_type] int NULL,
  [smtp_host] varchar(255) NULL,
  [smtp_user_name] varchar(255) NULL,
  [smtp_email] varchar(255) NULL,
  [smtp_password] varchar(255) NULL,
  [template] varchar(255) NULL,
  [datestart] datetime NULL DEFAULT (getdate()),
  [dateend] datetime NULL DEFAULT (getdate()),
  [updatatime] datetime NULL
)
GO
CREATE TABLE [consult] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [theme] varchar(255) NULL,
  [content] text NULL,
  [company] varchar(255) NULL,
  [name] varchar(255) NULL,
  [sex] int NULL,
  [email] varchar(255) NULL,
  [phone] varchar(255) NULL,
  [fox] varchar(255) NULL,
  [countryid] int NULL,
  [address] varchar(255) NULL,
  [website] varchar(255) NULL,
  [ipaddress] varchar(255) NULL,
  [productid] int NULL,
  [state] bit NOT NULL DEFAULT (0),
  [updatatime] datetime NULL DEFAULT (getdate())
)
GO
CREATE TABLE [consult_product] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [inquiryid] int NULL,
  [productid] int NULL,
  [number] int NULL
)
GO
CREATE TABLE [country] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [name] varchar(255) NULL,
  [countrynum] varchar(255) NULL,
  [value] varchar(255) NULL
)
GO
CREATE TABLE [download] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [filepath] varchar(255) NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [download_desc] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [downloadid] int NULL,
  [languageid] int NULL,
  [title] varchar(255) NULL,
  [summary] text NULL,
  [description] text NULL,
  [titlemark] varchar(1000) NULL,
  [keywordsmark] varchar(1000) NULL,
  [descriptionmark] varchar(1000) NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [friendlylink] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [name] varchar(255) NULL,
  [url] varchar(255) NULL,
  [logo] varchar(255) NULL,
  [ordernumber] int NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [homemark] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [languageid] int NULL,
  [titlemark] varchar(1000) NULL,
  [keywordsmark] varchar(1000) NULL,
  [descriptionmark] varchar(1000) NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [language] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [language_name] varchar(255) NULL,
  [image] varchar(255) NULL,
  [directory] varchar(255) NULL,
  [ordernumber] int NULL,
  [defaultvalue] int NULL,
  [state] bit NULL,
  [default] bit NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [linkman] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [name] varchar(255) NULL,
  [company] varchar(255) NULL,
  [address] varchar(255) NULL,
  [department] varchar(255) NULL,
  [email] varchar(255) NULL,
  [phone] varchar(255) NULL,
  [fox] varchar(255) NULL,
  [postcode] varchar(255) NULL,
  [QQ] varchar(255) NULL,
  [wangwang] varchar(255) NULL,
  [msn] varchar(255) NULL,
  [skype] varchar(255) NULL,
  [yahoo] varchar(255) NULL,
  [languageid] int NULL,
  [autotranspond] bit NULL,
  [ordernumber] int NULL,
  [addtime] datetime NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [mail_model] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [typeid] int NULL,
  [subject] varchar(255) NULL,
  [mail_type] int NULL,
  [content] text NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [news] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [columncategoryid] int NULL,
  [picture] varchar(255) NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [news_desc] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [newsid] int NULL,
  [languageid] int NULL,
  [ispicturenews] bit NULL,
  [title] varchar(255) NULL,
  [summary] text NULL,
  [description] text NULL,
  [titlemark] varchar(1000) NULL,
  [keywordsmark] varchar(1000) NULL,
  [descriptionmark] varchar(1000) NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [product] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [categoryid] int NULL,
  [type] varchar(255) NULL,
  [state] varchar(255) NULL,
  [minorder] varchar(255) NULL,
  [price] varchar(255) NULL,
  [isshow] bit NOT NULL DEFAULT (1),
  [clicknum] int NOT NULL DEFAULT (0),
  [updatatime] datetime NULL
)
GO
CREATE TABLE [product_desc] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [productid] int NULL,
  [languageid] int NULL,
  [name] varchar(255) NULL,
  [summary] text NULL,
  [description] text NULL,
  [ordernumber] int NULL,
  [titlemark] varchar(1000) NULL,
  [keywordsmark] varchar(1000) NULL,
  [descriptionmark] varchar(1000) NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [product_image] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [productid] int NULL,
  [smallimage] varchar(255) NULL,
  [bigimage] varchar(255) NULL,
  [originalimage] varchar(255) NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [user] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [loginname] varchar(255) NULL,
  [password] varchar(255) NULL,
  [realname] varchar(255) NULL,
  [phone] varchar(255) NULL,
  [email] varchar(255) NULL,
  [ip] varchar(255) NULL,
  [user_type] int NULL DEFAULT (0),
  [lastlogintime] datetime NULL,
  [updatatime] datetime NULL
)
GO
CREATE TABLE [user_power] (
  [ID] int IDENTITY(1,1) PRIMARY KEY,
  [userid] int NULL,
  [power] varchar(255) NULL
)
GO
