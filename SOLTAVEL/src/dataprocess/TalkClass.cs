/*
 * Holds four string values for one talk entry: dialog id, client id, talk text and talk object.
 * Each is exposed through a plain get/set property with no validation, so null and empty values
 * are stored as given.
 */
using System.Data.OleDb;
namespace SOLTAVEL.dataprocess
{
    class TalkClass
    {
        private string _dialogid;
        private string _clientid;
        private string _talk;
        private string _talkobj;
  

        public string Dialogid
        {
            get { return _dialogid; }
            set { _dialogid = value ; }
        }

        public string Clientid
        {
            get { return _clientid; }
            set { _clientid = value; }
        }
        public string Talk
        {
            get { return _talk; }
            set { _talk = value; }
        }
        public string TalkObj
        {
            get { return _talkobj; }
            set { _talkobj = value; }
        }
        
    }
  
}
