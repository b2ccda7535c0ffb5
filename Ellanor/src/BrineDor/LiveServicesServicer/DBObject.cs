using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace BrineDor.LiveServicesServicer
{
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlInclude(typeof(Servicer1))]
    [XmlInclude(typeof(AccountBase))]
    [XmlType(Namespace = "http://tempuri.org/")]
    [GeneratedCode("System.Xml", "2.0.50727.832")]
    [Serializable()]
    public abstract class DBObject
    {
    }

    [XmlInclude(typeof(Servicer1))]
    [XmlType(Namespace = "http://tempuri.org/")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.832")]
    [Serializable()]
    public abstract class AccountBase : DBObject
    {

        private string accountField;

        private string addressField;

        private string emailField;

        private int idField;

        private string nameField;

        private string passwordField;

        private string telField;

        private bool isStopField;

        private string remarkField;

        public string Account
        {
            get
            {
                return this.accountField;
            }
            set
            {
                this.accountField = value;
            }
        }

        public string Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        public string Email
        {
            get
            {
                return this.emailField;
            }
            set
            {
                this.emailField = value;
            }
        }

        public int Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }

        public string Tel
        {
            get
            {
                return this.telField;
            }
            set
            {
                this.telField = value;
            }
        }

        public bool IsStop
        {
            get
            {
                return this.isStopField;
            }
            set
            {
                this.isStopField = value;
            }
        }

        public string Remark
        {
            get
            {
                return this.remarkField;
            }
            set
            {
                this.remarkField = value;
            }
        }
    }

    [XmlType(Namespace = "http://tempuri.org/", TypeName = "Servicer")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.832")]
    [Serializable()]
    public class Servicer1 : AccountBase
    {

        private int[] groupsField;

        private bool isHideField;

        private bool isHideLoginField;

        private string nicknameField;

        private bool isManagerField;

        private int receiveCountField;

        private int companyIdField;

        private int popedomField;

        public int[] groups
        {
            get
            {
                return this.groupsField;
            }
            set
            {
                this.groupsField = value;
            }
        }

        public bool IsHide
        {
            get
            {
                return this.isHideField;
            }
            set
            {
                this.isHideField = value;
            }
        }

        public bool IsHideLogin
        {
            get
            {
                return this.isHideLoginField;
            }
            set
            {
                this.isHideLoginField = value;
            }
        }

        public string Nickname
        {
            get
            {
                return this.nicknameField;
            }
            set
            {
                this.nicknameField = value;
            }
        }

        public bool IsManager
        {
            get
            {
                return this.isManagerField;
            }
            set
            {
                this.isManagerField = value;
            }
        }

        public int ReceiveCount
        {
            get
            {
                return this.receiveCountField;
            }
            set
            {
                this.receiveCountField = value;
            }
        }

        public int CompanyId
        {
            get
            {
                return this.companyIdField;
            }
            set
            {
                this.companyIdField = value;
            }
        }

        public int Popedom
        {
            get
            {
                return this.popedomField;
            }
            set
            {
                this.popedomField = value;
            }
        }
    }
}
