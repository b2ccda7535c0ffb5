/*
 * Gives the application's startup folder, or the folder two levels above it.
 */
using System;
using System.Windows.Forms;


namespace SOLTAVEL.dataprocess
{
   internal class path
    {
        public path() { 
        } 
        /// <summary>
        /// Cuts off the last two path segments, so C:\a\b\bin gives C:\a. With fewer than two
        /// backslashes, Substring receives -1 and throws.
        /// </summary>
        public string getpath() {
            int i;
            string path = Application.StartupPath;
            i = path.LastIndexOf("\\");
            string path1 = path.Substring(0, i);
            i = path1.LastIndexOf("\\");
            string path2 = path1.Substring(0, i);
            
            return path2; 
        }
        

        public string getfilepath()
        {
            string path = Application.StartupPath;

            return path;
        }
    }
}
