using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ellanor.Live.BLL;
using Ellanor.Live.QuasaTia;
using SOLTAVEL.dataprocess;
using SOLTAVEL.ServicerTalk.Class;
using SOLTAVEL.ServicerTalk.db;

namespace SOLTAVEL
{
    /// <summary>
    /// 登录：公司、帐号、密码。登录过的帐号记在本地(xmlDB.loginTable)，选了自动登录的下次启动直接登录。
    /// </summary>
    public class Loginfrm : Form
    {
        private IContainer components = null;
        private Label labelCompany;
        private TextBox textCompany;
        private Label labelAccount;
        private ComboBox comboAccount;
        private Label labelPassword;
        private TextBox textPassword;
        private CheckBox checkAutoLogin;
        private Button btnLogin;
        private Button btnCancel;

        /// <summary>
        /// 已自动登录，不必再显示登录窗口
        /// </summary>
        public bool hasLogin = false;

        private loginedUserCollention users;

        // 上次登录成功的公司、帐号和密码，掉线后loadAgain用它们重新登录
        private static string lastCompany;
        private static string lastAccount;
        private static string lastPassword;

        public Loginfrm()
        {
            InitializeComponent();
            BrineDor.Properties.Config.SetBidSerUrl();

            LayerOut settings = new LayerOut(Application.StartupPath + "\\Settings.ini");
            textCompany.Text = settings.IniReadValue("login", "company");
            users = xmlDB.loginTable.getLoginedUsers();
            foreach (loginedUser u in users)
            {
                comboAccount.Items.Add(u.userID);
            }
            if (users.Count > 0)
            {
                comboAccount.SelectedIndex = 0;
                loginedUser last = users.find(comboAccount.Text);
                if (last.autoLogin && textCompany.Text != "")
                {
                    try
                    {
                        hasLogin = signIn(textCompany.Text, last.userID, last.password);
                    }
                    catch
                    {
                        hasLogin = false;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelCompany = new System.Windows.Forms.Label();
            this.textCompany = new System.Windows.Forms.TextBox();
            this.labelAccount = new System.Windows.Forms.Label();
            this.comboAccount = new System.Windows.Forms.ComboBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textPassword = new System.Windows.Forms.TextBox();
            this.checkAutoLogin = new System.Windows.Forms.CheckBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelCompany
            // 
            this.labelCompany.AutoSize = true;
            this.labelCompany.Location = new System.Drawing.Point(30, 27);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Text = "公　司：";
            // 
            // textCompany
            // 
            this.textCompany.Location = new System.Drawing.Point(90, 24);
            this.textCompany.Name = "textCompany";
            this.textCompany.Size = new System.Drawing.Size(160, 21);
            this.textCompany.TabIndex = 0;
            // 
            // labelAccount
            // 
            this.labelAccount.AutoSize = true;
            this.labelAccount.Location = new System.Drawing.Point(30, 60);
            this.labelAccount.Name = "labelAccount";
            this.labelAccount.Text = "帐　号：";
            // 
            // comboAccount
            // 
            this.comboAccount.Location = new System.Drawing.Point(90, 57);
            this.comboAccount.Name = "comboAccount";
            this.comboAccount.Size = new System.Drawing.Size(160, 20);
            this.comboAccount.TabIndex = 1;
            this.comboAccount.SelectedIndexChanged += new System.EventHandler(this.comboAccount_SelectedIndexChanged);
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(30, 93);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Text = "密　码：";
            // 
            // textPassword
            // 
            this.textPassword.Location = new System.Drawing.Point(90, 90);
            this.textPassword.Name = "textPassword";
            this.textPassword.PasswordChar = '*';
            this.textPassword.Size = new System.Drawing.Size(160, 21);
            this.textPassword.TabIndex = 2;
            // 
            // checkAutoLogin
            // 
            this.checkAutoLogin.AutoSize = true;
            this.checkAutoLogin.Location = new System.Drawing.Point(90, 120);
            this.checkAutoLogin.Name = "checkAutoLogin";
            this.checkAutoLogin.TabIndex = 3;
            this.checkAutoLogin.Text = "自动登录";
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(90, 150);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(75, 23);
            this.btnLogin.TabIndex = 4;
            this.btnLogin.Text = "登录";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(175, 150);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            // 
            // Loginfrm
            // 
            this.AcceptButton = this.btnLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(290, 195);
            this.Controls.Add(this.labelCompany);
            this.Controls.Add(this.textCompany);
            this.Controls.Add(this.labelAccount);
            this.Controls.Add(this.comboAccount);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textPassword);
            this.Controls.Add(this.checkAutoLogin);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::SOLTAVEL.Properties.Resources.soltavel;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Loginfrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "陌客(Soltavel)登录";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void comboAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            loginedUser u = users.find(comboAccount.Text);
            if (u != null)
            {
                textPassword.Text = u.password;
                checkAutoLogin.Checked = u.autoLogin;
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            string company = textCompany.Text.Trim();
            string account = comboAccount.Text.Trim();
            if (account == "")
            {
                MessageBox.Show("请输入帐号！", "登录");
                return;
            }
            bool ok;
            try
            {
                ok = signIn(company, account, textPassword.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show("连接服务器失败！\n" + ex.Message, "登录");
                return;
            }
            if (!ok)
            {
                MessageBox.Show("公司、帐号或密码错误！", "登录");
                return;
            }
            xmlDB.loginTable.addLoginedUser(account, textPassword.Text, checkAutoLogin.Checked);
            new LayerOut(Application.StartupPath + "\\Settings.ini").IniWriteValue("login", "company", company);
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 登录聊天服务，成功后填好ShareValues
        /// </summary>
        private static bool signIn(string company, string account, string password)
        {
            string session, companyName;
            int id = LoginClass.Login(company, account, password, out session, out companyName);
            if (id == 0)
                return false;
            ServicerClass me = new ServicerClass(id);
            me.LoadDetails();
            ShareValues.UserID = id;
            ShareValues.CommpanyID = me.CompanyId;
            ShareValues.UserName = me.Name;
            ShareValues.Account = account;
            ShareValues.Session = session;
            ShareValues.IsManager = me.IsManager;
            ShareValues.IsDialog = me.checkPopedom(ServicerPopedom.DialogAccept);
            ShareValues.CompanyName = companyName;
            lastCompany = company;
            lastAccount = account;
            lastPassword = password;
            return true;
        }

        /// <summary>
        /// 会话失效或掉线后用上次的帐号重新登录，并让打开的信息窗口重新绑定会话
        /// </summary>
        public static bool loadAgain()
        {
            try
            {
                if (lastAccount == null || !signIn(lastCompany, lastAccount, lastPassword))
                    return false;
            }
            catch
            {
                return false;
            }
            foreach (Form f in Application.OpenForms)
            {
                Webfrm web = f as Webfrm;
                if (web != null)
                    web.BeginInvoke(new MethodInvoker(web.forLoginAgain));
            }
            return true;
        }
    }
}
