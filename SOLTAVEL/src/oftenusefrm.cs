/*
 * Lets the user browse, add, edit and delete the stock phrases stored for the company in
 * ShareValues.CommpanyID, with the phrases shown under one root in a tree. On load, GeneralList
 * fills the tree from GeneralClass.GetList. Each selection runs treenode1_select, which stores the
 * node's CID in cid, copies its title and content into the two text boxes, and enables buttons
 * according to operatestatus. While the boxes change, they write their text back into the selected
 * node. Save then either creates a record and rebuilds the tree, or updates the record whose ID is
 * cid.
 */
namespace SOLTAVEL
{
    using SOLTAVEL;
    using SOLTAVEL.dataprocess;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// Editor for the company's stock phrases. The tree has one root, "常用语", with CID "00", and one
    /// child per saved phrase. operatestatus, either "add" or "edit", decides what Save does.
    /// </summary>
    public class oftenusefrm : Form
    {
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips disposing it.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Holds the CID string of the last selected node. For the unsaved node made by
        /// addbutton_Click, that CID is null. The edit path of Save parses it with int.Parse, so it
        /// must hold a numeric record ID by then.
        /// </summary>
        private string cid;
        private conClass cc = new conClass();
        private Button cancelbutton;
        private Button closebutton;
        private Button delbutton;
        private Button editbutton;
        private Button addbutton;
        private path ph = new path();
        /// <summary>
        /// Only addbutton_Click sets this to "add", and only the add path of savebutton_Click sets
        /// it back to "edit". Selecting other nodes in between keeps add mode.
        /// </summary>
        private string operatestatus = "edit";
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button savebutton;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TreeView treeView1;

        public oftenusefrm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The new node gets no CID. It exists only in the tree until Save creates the record and
        /// reloads the list. It is selected, so the fields that Save reads hold its text.
        /// </summary>
        private void addbutton_Click(object sender, EventArgs e)
        {
            this.savebutton.Enabled = true;
            this.addbutton.Enabled = false;
            // This must be set before the node is selected below. Selecting fires
            // treenode1_select, which reads this value to unlock the text boxes for the new
            // phrase.
            this.operatestatus = "add";
            myTreeNode node = new myTreeNode();
            node.Text = "新建语句";
            node.StateImageIndex = 0;
            node.Checked = true;
            node.ImageIndex = 0;
            // The node is always appended under the first root, whatever node is currently
            // selected.
            this.treeView1.Nodes[0].Nodes.Add(node);
            this.treeView1.SelectedNode = node;
            this.delbutton.Enabled = false;
            this.editbutton.Enabled = false;
        }

        private void addfloderbutton_Click(object sender, EventArgs e)
        {
            myTreeNode node = new myTreeNode();
            node.NodeType = "floder";
            node.Text = "新建目录";
            node.PID = ((myTreeNode) this.treeView1.SelectedNode).CID;
            // The child's CID is the parent CID, then "0", then its one-based position. For
            // example, parent "00" with two children gives "00" + "0" + "3" = "0003". At ten
            // existing children it gives "00011".
            node.CID = node.PID + "0" + (this.treeView1.SelectedNode.Nodes.Count + 1).ToString();
            node.Content = "";
            node.ImageIndex = 0;
            node.SelectedImageIndex = 0;
            this.treeView1.SelectedNode.Nodes.Add(node);
            node.Checked = true;
            this.delbutton.Enabled = false;
            this.editbutton.Enabled = false;
        }

        private void cancelbutton_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes the form and returns
            // that result to the caller.
            base.DialogResult = DialogResult.OK;
        }

        private void closebutton_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// The root is recognised by its text, not by CID. The record ID is the node's CID parsed
        /// as an int.
        /// </summary>
        private void delbutton_Click(object sender, EventArgs e)
        {
            if ((this.treeView1.SelectedNode != null) && (this.treeView1.SelectedNode.Text != "常用语"))
            {
                myTreeNode node = (myTreeNode) this.treeView1.SelectedNode;
                // The node is taken out of the tree before the database delete. Its CID is still
                // read from the detached node. int.Parse throws unless that CID is numeric, as it
                // is for nodes built by GeneralList.
                node.Remove();
                new GeneralClass(int.Parse(node.CID)).Delete();
            }
            else
            {
                MessageBox.Show("请选择常用语子节点！！");
            }
        }

        private void editbutton_Click(object sender, EventArgs e)
        {
            if ((this.treeView1.SelectedNode != null) && (this.treeView1.SelectedNode.Text != "常用语"))
            {
                // Edit unlocks the fields of the node that is already selected. Save then writes
                // them to the record whose ID is in cid.
                this.textBox2.Enabled = true;
                this.textBox1.Enabled = true;
                this.savebutton.Enabled = true;
                this.editbutton.Enabled = false;
                this.delbutton.Enabled = false;
            }
            else
            {
                MessageBox.Show("请选择常用语子节点！！");
            }
        }

        private void from_closed(object sender, FormClosedEventArgs e)
        {
            base.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Adds a new root each call, so callers must clear the tree first or roots pile up.
        /// Children take CID, Text and Content from the "id", "title" and "msg" columns.
        /// </summary>
        private void GeneralList()
        {
            DataTable list = GeneralClass.GetList(ShareValues.CommpanyID);
            myTreeNode root = new myTreeNode {
                CID = "00",
                Text = "常用语",
                Content = "",
                StateImageIndex = 0,
                Checked = true
            };
            this.treeView1.Nodes.Add(root);
            // For an empty table, only the root is added, with no children.
            for (int i = 0; i < list.Rows.Count; i++)
            {
                myTreeNode node = new myTreeNode {
                    CID = list.Rows[i]["id"].ToString(),
                    Text = list.Rows[i]["title"].ToString(),
                    Content = list.Rows[i]["msg"].ToString(),
                    StateImageIndex = 0
                };
                root.Nodes.Add(node);
            }
            root.Expand();
        }

        /// <summary>
        /// Builds the layout and wires the handlers: TextChanged on both boxes, Click on the add,
        /// edit, delete, save, cancel and close buttons, AfterSelect on the tree, and the form's
        /// Load event.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(oftenusefrm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.savebutton = new System.Windows.Forms.Button();
            this.delbutton = new System.Windows.Forms.Button();
            this.editbutton = new System.Windows.Forms.Button();
            this.addbutton = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.cancelbutton = new System.Windows.Forms.Button();
            this.closebutton = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(531, 0x15d);
            this.tabControl1.TabIndex = 0;
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Controls.Add(this.savebutton);
            this.tabPage1.Controls.Add(this.delbutton);
            this.tabPage1.Controls.Add(this.editbutton);
            this.tabPage1.Controls.Add(this.addbutton);
            this.tabPage1.Controls.Add(this.treeView1);
            this.tabPage1.Location = new System.Drawing.Point(4, 0x15);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(0x20b, 0x144);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "常用语";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Location = new System.Drawing.Point(0xfd, 0x53);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(0xdd, 0xde);
            this.panel1.TabIndex = 5;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1, 0x4b);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x29, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "内容：";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x29, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "标题：";
            this.textBox2.Location = new System.Drawing.Point(4, 100);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(0xd6, 110);
            this.textBox2.TabIndex = 1;
            this.textBox2.TextChanged += this.textbox2_change;
            this.textBox1.Location = new System.Drawing.Point(3, 0x1a);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(0xd7, 0x2e);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextChanged += this.textbox1_change;
            this.savebutton.Location = new System.Drawing.Point(390, 0x2c);
            this.savebutton.Name = "savebutton";
            this.savebutton.Size = new System.Drawing.Size(0x4b, 0x17);
            this.savebutton.TabIndex = 4;
            this.savebutton.Text = "保存";
            this.savebutton.UseVisualStyleBackColor = true;
            this.savebutton.Click += this.savebutton_Click;
            this.delbutton.Location = new System.Drawing.Point(0xfd, 0x2c);
            this.delbutton.Name = "delbutton";
            this.delbutton.Size = new System.Drawing.Size(0x4b, 0x17);
            this.delbutton.TabIndex = 3;
            this.delbutton.Text = "删除";
            this.delbutton.UseVisualStyleBackColor = true;
            this.delbutton.Click += this.delbutton_Click;
            this.editbutton.Location = new System.Drawing.Point(390, 15);
            this.editbutton.Name = "editbutton";
            this.editbutton.Size = new System.Drawing.Size(0x4b, 0x17);
            this.editbutton.TabIndex = 2;
            this.editbutton.Text = "编辑";
            this.editbutton.UseVisualStyleBackColor = true;
            this.editbutton.Click += this.editbutton_Click;
            this.addbutton.Location = new System.Drawing.Point(0xfd, 15);
            this.addbutton.Name = "addbutton";
            this.addbutton.Size = new System.Drawing.Size(0x4b, 0x17);
            this.addbutton.TabIndex = 1;
            this.addbutton.Text = "新建";
            this.addbutton.UseVisualStyleBackColor = true;
            this.addbutton.Click += this.addbutton_Click;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(0xe4, 0x142);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += this.treenode1_select;
            this.cancelbutton.Location = new System.Drawing.Point(340, 0x15f);
            this.cancelbutton.Name = "cancelbutton";
            this.cancelbutton.Size = new System.Drawing.Size(0x4b, 0x17);
            this.cancelbutton.TabIndex = 1;
            this.cancelbutton.Text = "关闭";
            this.cancelbutton.UseVisualStyleBackColor = true;
            this.cancelbutton.Visible = false;
            this.cancelbutton.Click += this.cancelbutton_Click;
            this.closebutton.Location = new System.Drawing.Point(432, 0x15f);
            this.closebutton.Name = "closebutton";
            this.closebutton.Size = new System.Drawing.Size(0x4b, 0x17);
            this.closebutton.TabIndex = 2;
            this.closebutton.Text = "取消";
            this.closebutton.UseVisualStyleBackColor = true;
            this.closebutton.Click += this.closebutton_Click;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x213, 0x175);
            base.Controls.Add(this.closebutton);
            base.Controls.Add(this.cancelbutton);
            base.Controls.Add(this.tabControl1);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "oftenusefrm";
            this.Text = "常用语";
            base.Load += new EventHandler(this.oftenusefrm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            base.ResumeLayout(false);
        }

        private void oftenusefrm_Load(object sender, EventArgs e)
        {
            // The fields and Save start locked, so nothing can be saved until Add or Edit unlocks
            // them.
            this.textBox1.Enabled = false;
            this.textBox2.Enabled = false;
            this.savebutton.Enabled = false;
            this.GeneralList();
        }

        private void savebutton_Click(object sender, EventArgs e)
        {
            // The new record's ID is only known after Create, so the tree is cleared and rebuilt
            // to give nodes their real CIDs.
            if (this.operatestatus == "add")
            {
                // In add mode cid is not used. The record is built from the company ID and the two
                // box texts, and its ID only appears when the list is reloaded.
                GeneralClass general = new GeneralClass(ShareValues.CommpanyID, this.textBox1.Text, this.textBox2.Text);
                general.Create();
                DataTable list = GeneralClass.GetList(ShareValues.CommpanyID);
                // Clearing must come before GeneralList, because GeneralList always adds a fresh
                // root.
                this.treeView1.Nodes.Clear();
                this.textBox1.Enabled = false;
                this.textBox2.Enabled = false;
                this.GeneralList();
                // Returning to edit mode makes later selections behave as in browsing again, with
                // Edit and Delete offered for phrases.
                this.operatestatus = "edit";
            }
            else
            {
                // cid is the CID of the most recently selected node, set in treenode1_select.
                GeneralClass general = new GeneralClass(int.Parse(this.cid));
                // The record is loaded by the ID parsed from cid before its Title and Message are
                // replaced with the box texts.
                general.LoadDetails();
                general.Title = this.textBox1.Text;
                general.Message = this.textBox2.Text;
                general.Update();
                this.editbutton.Enabled = true;
                this.savebutton.Enabled = false;
            }
            // After either path, only Add stays enabled, so the user must select a node again
            // before editing or deleting.
            this.textBox1.Enabled = false;
            this.textBox2.Enabled = false;
            this.delbutton.Enabled = false;
            this.editbutton.Enabled = false;
            this.savebutton.Enabled = false;
            this.addbutton.Enabled = true;
            MessageBox.Show("保存成功!!");
        }

        /// <summary>
        /// Edits are mirrored live into the selected node. The tree shows new text before it is
        /// saved.
        /// </summary>
        private void textbox1_change(object sender, EventArgs e)
        {
            // Each key press renames the node at once. An edit that is left unsaved stays visible
            // in the tree until the tree is rebuilt.
            this.treeView1.SelectedNode.Text = this.textBox1.Text;
        }

        private void textbox2_change(object sender, EventArgs e)
        {
            ((myTreeNode) this.treeView1.SelectedNode).Content = this.textBox2.Text;
        }

        /// <summary>
        /// Runs on every selection. It records cid for Save and sets which controls are usable.
        /// </summary>
        private void treenode1_select(object sender, TreeViewEventArgs e)
        {
            // The cast expects every node to be a myTreeNode, which holds for nodes made by
            // GeneralList and the add handlers.
            this.cid = ((myTreeNode) this.treeView1.SelectedNode).CID;
            // The root cannot be edited or deleted, only added to, so its detail fields are
            // hidden, and an edit begun on a phrase cannot be saved onto it.
            if (this.cid == "00")
            {
                // While adding, Save stays enabled even when the root is selected, so the phrase
                // being added can still be saved.
                if (this.operatestatus == "edit") this.savebutton.Enabled = false;
                this.addbutton.Enabled = true;
                this.editbutton.Enabled = false;
                this.delbutton.Enabled = false;
                this.label1.Visible = false;
                this.label2.Visible = false;
                this.textBox1.Visible = false;
                this.textBox2.Visible = false;
            }
            else
            {
                // Setting these boxes fires their TextChanged handlers, which write the same
                // values back into the selected node.
                this.textBox1.Text = this.treeView1.SelectedNode.Text;
                this.textBox2.Text = ((myTreeNode) this.treeView1.SelectedNode).Content;
                this.label1.Visible = true;
                this.label2.Visible = true;
                switch (this.operatestatus)
                {
                    // In add mode the fields are editable at once. In edit mode their enabled
                    // state is left alone, so they stay locked until Edit is pressed.
                    case "add":
                        this.textBox2.Visible = true;
                        this.textBox1.Visible = true;
                        this.textBox2.Enabled = true;
                        this.textBox1.Enabled = true;
                        this.delbutton.Enabled = false;
                        this.editbutton.Enabled = false;
                        break;
                    // Add is disabled while a saved phrase is selected in edit mode. Selecting the
                    // root enables it again.
                    case "edit":
                        this.textBox2.Visible = true;
                        this.textBox1.Visible = true;
                        this.addbutton.Enabled = false;
                        this.delbutton.Enabled = true;
                        this.editbutton.Enabled = true;
                        break;
                    default:
                        this.delbutton.Enabled = false;
                        this.editbutton.Enabled = false;
                        break;
                }
            }
        }
    }
}
