/*
 * Dialog for picking an avatar image from the resources embedded in PicResource.dll in the startup
 * folder. On load it enumerates the Resource1 resource set. Each image goes into imageList1 and
 * gets a list item whose second subitem holds the resource key. A click records the item under the
 * cursor. Selecting reloads that image by key, saves it as a JPEG in faceDir, writes the file name
 * to Settings.ini for the current account and closes with OK.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Resources;
using SOLTAVEL.dataprocess;

namespace SOLTAVEL
{
    public partial class faceSelect : Form
    {
        public faceSelect()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Stays null until a click lands on an item; SelectBtn_Click does nothing while it is
        /// null.
        /// </summary>
        ListViewItem selectedItem=null;

       public static  string faceDir = Path.Combine(Application.StartupPath, "PICTURE", "face");

       public Image SelectedFace=null;




        private void initListView()
        {
            listView1.Columns.Add("文件名");

            
            listView1.View = View.LargeIcon;

            
         }


        private void faceSelect_Load(object sender, EventArgs e)
        {
            initListView();


            //....添加图片资源动态dll.....

            Assembly SamplePublicAssembly = Assembly.LoadFile(Application.StartupPath + @"\PicResource.dll");

            Stream imgStream = null;

            
            imgStream = SamplePublicAssembly.GetManifestResourceStream("PicResource.Resource1.resources");

            ResourceReader rr = new ResourceReader(imgStream);


            listView1.Items.Clear();
            imageList1.Images.Clear();

            // Running index into imageList1, so each item's ImageIndex points at the image added
            // with it; non-image resources are skipped and do not advance it.
            int i = 0;


             
            //遍历动态dll图片资源,将图片添加到控件中

            foreach (System.Collections.DictionaryEntry de in rr)
            {
                Image img = de.Value as Image;
                
                if (img != null)
                {  

                    imageList1.Images.Add(img);
                    ListViewItem li = new ListViewItem("");
                    // The resource key, kept as subitem 1, is what SelectBtn_Click uses to fetch
                    // the image and name the saved file.
                    li.SubItems.Add(de.Key.ToString() );
                    li.ImageIndex = i++;
                    listView1.Items.Add(li);
                    


                }

            }
            rr.Close();

              

            
     
        }

        private void listView1_Click(object sender, EventArgs e)
        {
            
            // Cursor.Position is in screen coordinates and is converted to the list's client space
            // for GetItemAt; a click on empty space keeps the previous selection.
            Point p = listView1.PointToClient(new Point(Cursor.Position.X,Cursor.Position.Y));
            
                ListViewItem d = ((ListView)sender).GetItemAt(p.X, p.Y);


                if (d != null)
                {
                     
                    selectedItem = d;
                   
                }     			



        }

        private void SelectBtn_Click(object sender, EventArgs e)
        {
            if (selectedItem == null) return;

            if (!Directory.Exists(faceDir)) Directory.CreateDirectory(faceDir);




            Assembly SamplePublicAssembly = Assembly.LoadFile(Application.StartupPath + @"\PicResource.dll");




            ResourceManager resManager = new ResourceManager("PicResource.Resource1", SamplePublicAssembly);

            // Fetches the resource image itself by key; the copies in imageList1 are held at the
            // 54×59 ImageSize.
            Image myIcon = (Image)resManager.GetObject(selectedItem.SubItems [1].Text );
 
              SelectedFace=myIcon;
            try
            {


                SelectedFace.Save(Path.Combine(faceDir, selectedItem.SubItems[1].Text + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);

                setFaceIcon(selectedItem.SubItems[1].Text + ".jpg");

                pictureBox1.Image = SelectedFace;

                // Set only after the save and the settings write succeed; setting it closes the
                // modal dialog.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {

                MessageBox.Show("设置失败,请选择其它图标\n\n详细信息:\n" + ex.Source + "\n" + ex.Message);
            }
            
         

        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void setFaceIcon(string faceFileName)
        {
            LayerOut lo = new LayerOut(Application.StartupPath + @"\Settings.ini");

            lo.IniWriteValue("appearance", ShareValues.Account + "_faceIcon", faceFileName);


        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // The first click of a double-click has already raised Click, so selectedItem is set
            // before this runs.
            SelectBtn_Click(null, null);
        }
    }
}
