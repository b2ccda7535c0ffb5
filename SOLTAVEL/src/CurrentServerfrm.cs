using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using SOLTAVEL.dataprocess;

namespace SOLTAVEL
{
    /// <summary>
    /// 转移对话：列出公司在线的其他客服，请选中的客服接过当前对话
    /// </summary>
    public class CurrentServerfrm : Form
    {
        private IContainer components = null;
        private ListView servicerList;
        private Button btnOK;
        private Button btnCancel;
        private int dialogID;

        public CurrentServerfrm()
        {
            InitializeComponent();
        }

        public int DialogID
        {
            get { return dialogID; }
            set { dialogID = value; }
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
            this.servicerList = new System.Windows.Forms.ListView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // servicerList
            // 
            this.servicerList.Columns.Add("客服", 110);
            this.servicerList.Columns.Add("帐号", 100);
            this.servicerList.FullRowSelect = true;
            this.servicerList.Location = new System.Drawing.Point(12, 12);
            this.servicerList.MultiSelect = false;
            this.servicerList.Name = "servicerList";
            this.servicerList.Size = new System.Drawing.Size(240, 180);
            this.servicerList.View = System.Windows.Forms.View.Details;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(96, 202);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "转移";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(177, 202);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "取消";
            // 
            // CurrentServerfrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(264, 237);
            this.Controls.Add(this.servicerList);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CurrentServerfrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "转移对话";
            this.Load += new System.EventHandler(this.CurrentServerfrm_Load);
            this.ResumeLayout(false);
        }

        private void CurrentServerfrm_Load(object sender, EventArgs e)
        {
            try
            {
                DataTable online = new ServicerClass(ShareValues.UserID).GetOnlineList(ShareValues.CommpanyID);
                foreach (DataRow row in online.Rows)
                {
                    if ((int)row["id"] == ShareValues.UserID)
                        continue;
                    ListViewItem item = new ListViewItem(new string[] { row["name"].ToString(), row["account"].ToString() });
                    item.Tag = row["id"];
                    servicerList.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("连接服务器失败！\n" + ex.Message, "转移对话");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (servicerList.SelectedItems.Count == 0)
            {
                MessageBox.Show("请选择客服！", "转移对话");
                return;
            }
            int to = (int)servicerList.SelectedItems[0].Tag;
            bool sent;
            try
            {
                sent = new Ellanor.Live.DAL.DialogTransInvite(DialogID, ShareValues.UserID, to).Create();
            }
            catch (Exception ex)
            {
                MessageBox.Show("连接服务器失败！\n" + ex.Message, "转移对话");
                return;
            }
            MessageBox.Show(sent ? "已请求" + servicerList.SelectedItems[0].Text + "接过对话。" : "无法转移这个对话。", "转移对话");
            this.DialogResult = DialogResult.OK;
        }
    }
}
