namespace SOLTAVEL.ServicerTalk.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using SOLTAVEL.ServicerTalk.Class;
    using MSTLibrary;

    /// <summary>
    /// 与一位同事的对话，消息经服务器转给对方
    /// </summary>
    public class FormSendMsg : Form
    {
        private IContainer components = null;
        private TextBox textHistory;
        private TextBox textInput;
        private Button btnSend;
        private Button btnClose;
        private exUser user;

        public FormSendMsg(exUser user)
        {
            this.InitializeComponent();
            this.user = user;
            this.Size = FormAccess.settings.SendMsgFormSize;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textHistory = new TextBox();
            this.textInput = new TextBox();
            this.btnSend = new Button();
            this.btnClose = new Button();
            base.SuspendLayout();
            this.textHistory.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textHistory.BackColor = Color.White;
            this.textHistory.Location = new Point(8, 8);
            this.textHistory.Multiline = true;
            this.textHistory.Name = "textHistory";
            this.textHistory.ReadOnly = true;
            this.textHistory.ScrollBars = ScrollBars.Vertical;
            this.textHistory.Size = new Size(328, 170);
            this.textHistory.TabIndex = 2;
            this.textInput.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textInput.Location = new Point(8, 186);
            this.textInput.Multiline = true;
            this.textInput.Name = "textInput";
            this.textInput.Size = new Size(328, 60);
            this.textInput.TabIndex = 0;
            this.btnSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSend.Location = new Point(180, 252);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new Size(75, 23);
            this.btnSend.TabIndex = 1;
            this.btnSend.Text = "发送";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new EventHandler(this.btnSend_Click);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Location = new Point(261, 252);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            base.AcceptButton = this.btnSend;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(344, 283);
            base.Controls.Add(this.textHistory);
            base.Controls.Add(this.textInput);
            base.Controls.Add(this.btnSend);
            base.Controls.Add(this.btnClose);
            base.Name = "FormSendMsg";
            this.Text = "对话";
            base.FormClosing += new FormClosingEventHandler(this.FormSendMsg_FormClosing);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public void AddMessage(string name, string text)
        {
            this.textHistory.AppendText(name + " " + DateTime.Now.ToString("HH:mm:ss") + "\r\n" + text + "\r\n");
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            if (this.textInput.Text.Trim() == "")
                return;
            string text = this.user.UserID + "\t" + FormAccess.selfInfo.UserID + "\t" + this.textInput.Text;
            FormAccess.sendMsgToServer(new Msg(10, Encoding.UTF8.GetBytes(text)));
            this.AddMessage(FormAccess.selfInfo.userName, this.textInput.Text);
            this.textInput.Clear();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void FormSendMsg_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormAccess.settings.SendMsgFormSize = this.Size;
        }
    }
}
