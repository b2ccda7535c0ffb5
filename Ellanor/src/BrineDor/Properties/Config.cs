/*
 * Loads an XML file named ServiceUrl.data from the application's startup folder and uses it to set
 * the DefaultValue of a fixed list of Settings.Default properties. SetBidSerUrl collects every
 * "setting" element once and asks GetServiceUrl for each property name in turn. GetServiceUrl
 * scans that shared list for the element whose first attribute equals the name and returns the
 * text of its "value" child.
 */
using System.Xml;
using System.Windows.Forms;

namespace BrineDor.Properties
{
    public class Config
    {
        /// <summary>
        /// 设置调用服务器URL 
        /// </summary>
        public static void SetBidSerUrl()
        {
            XmlDocument doc1 = new XmlDocument();
            //读取其它配置文件 
            doc1.Load(Application.StartupPath + "\\ServiceUrl.data");
            // Matches "setting" elements at any depth in document order, so nesting in the file
            // does not matter.
            XmlNodeList elems = doc1.GetElementsByTagName("setting");

            // Each lookup key is the same string as the property name, so a setting entry must
            // carry exactly that name; when no entry matches, the DefaultValue is set to null.
            Settings.Default.Properties["BrineDor_HellowWorldDemo_WebService2"].DefaultValue = GetServiceUrl(elems, "BrineDor_HellowWorldDemo_WebService2");
            Settings.Default.Properties["BrineDor_LiveServices_CustomerCompany"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServices_CustomerCompany");
            Settings.Default.Properties["BrineDor_LiveServicesCallingCard_CallingCard"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServicesCallingCard_CallingCard");
            Settings.Default.Properties["BrineDor_LiveServicesCallingCardSort_CallingCardSort"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServicesCallingCardSort_CallingCardSort");
            Settings.Default.Properties["BrineDor_LiveServicesDialog_Dialog"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServicesDialog_Dialog");
            Settings.Default.Properties["BrineDor_LiveServicesDialogInvite_DialogInvite"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServicesDialogInvite_DialogInvite");
            Settings.Default.Properties["BrineDor_LiveServicesDialogTransInvite_DialogTransInvite"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServicesDialogTransInvite_DialogTransInvite");
            Settings.Default.Properties["BrineDor_LiveServicesLogin_Login"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServicesLogin_Login");
            Settings.Default.Properties["BrineDor_LiveServicesMessage_Message"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServicesMessage_Message");
            Settings.Default.Properties["BrineDor_LiveServicesServicer_Servicer"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServicesServicer_Servicer");
            Settings.Default.Properties["BrineDor_LiveServicesServicerGroup_ServicerGroup"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServicesServicerGroup_ServicerGroup");
            Settings.Default.Properties["BrineDor_LiveServicesStapleMessage_StapleMessage"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServicesStapleMessage_StapleMessage");
            Settings.Default.Properties["BrineDor_LiveServicesUpLoadFile_UploadFile"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServicesUpLoadFile_UploadFile");
            Settings.Default.Properties["BrineDor_LiveServicesVisitAnnal_VisitAnnal"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServicesVisitAnnal_VisitAnnal");
            Settings.Default.Properties["BrineDor_LiveServicesVisitTrack_VisitTrack"].DefaultValue = GetServiceUrl(elems, "BrineDor_LiveServicesVisitTrack_VisitTrack");
            Settings.Default.Properties["BrineDor_mn07_Service1"].DefaultValue = GetServiceUrl(elems, "BrineDor_mn07_Service1");
            Settings.Default.Properties["BrineDor_mn071_DelegateTest"].DefaultValue = GetServiceUrl(elems, "BrineDor_mn071_DelegateTest");
            Settings.Default.Properties["BrineDor_mn073_CommonWebService"].DefaultValue = GetServiceUrl(elems, "BrineDor_mn073_CommonWebService");
            Settings.Default.Properties["BrineDor_TestServices_reDataSet"].DefaultValue = GetServiceUrl(elems, "BrineDor_TestServices_reDataSet");
        }

        /// <summary>
        /// 从xml文件里获取链接
        /// </summary>
        public static string GetServiceUrl(XmlNodeList elems, string ProperityName)
        {
            // Stays null when no element matches or when the list is empty, and that null is what
            // the caller stores.
            string urlValue = null;
            foreach (XmlNode node in elems)
            {
                // Compares only the first attribute, whatever its name, so the name has to be
                // written as the element's first attribute.
                if (node.Attributes[0].InnerText == ProperityName)
                {
                    // Takes the text of the first child element called "value"; InnerText joins
                    // all text beneath it, so markup inside it is dropped.
                    urlValue = node["value"].InnerText;
                    // Stops at the first match, so a later duplicate entry for the same name is
                    // ignored.
                    break;
                }
            }

            return urlValue;
        }
    }
}
