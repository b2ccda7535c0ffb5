using System;
using System.Data;

namespace Ellanor.Live.DAL
{
    /// <summary>
    /// 访客名片
    /// </summary>
    public class CallingCard : DBObject
    {
        protected Int32 id;
        protected Int32 callerId;
        protected Int32 companyId;
        protected Int32 cityId;
        protected Int32 sortId;
        protected String name;
        protected String nickname;
        protected Int32 sex;
        protected String email;
        protected String qq;
        protected String msn;
        protected String tel;
        protected String handset;
        protected String skype;
        protected String website;
        protected String address;
        protected String remark;
        protected String country;
        protected String state;
        protected String city;
        protected String sortName;
        protected Int32 createServicerId;
        protected DateTime createTime;
        protected Int32 lastServicerId;
        protected DateTime lastChangedTime;

        public CallingCard(Int32 id)
        {
            this.id = id;
        }
        public CallingCard(Int32 callerId, Int32 companyId, String name, String nickname, Int32 sex, Int32 sortId, String email, String qq, String msn,
            String tel, String handset, String skype, String website, String address, String remark, String country, String state, String city, Int32 createServicerId)
        {
            this.callerId = callerId;
            this.companyId = companyId;
            this.name = name;
            this.nickname = nickname;
            this.sex = sex;
            this.sortId = sortId;
            this.email = email;
            this.qq = qq;
            this.msn = msn;
            this.tel = tel;
            this.handset = handset;
            this.skype = skype;
            this.website = website;
            this.address = address;
            this.remark = remark;
            this.country = country;
            this.state = state;
            this.city = city;
            this.createServicerId = createServicerId;
            this.lastServicerId = createServicerId;
        }

        /// <summary>
        /// 分页取得名片，filter和sort为DataTable的筛选和排序表达式，pages为总页数
        /// </summary>
        public DataTable GetList(Int32 page, Int32 pagesize, String filter, String sort, out Int32 pages)
        {
            BrineDor.LiveServicesCallingCard.CallingCard webservice = new BrineDor.LiveServicesCallingCard.CallingCard();
            webservice.CookieContainer = Ellanor.Live.QuasaTia.LoginClass.CookiesCon;
            Int32 itemCount;
            DataSet ds = webservice.GetList(page, pagesize, filter, sort, out itemCount);
            pages = pagesize > 0 ? (itemCount + pagesize - 1) / pagesize : 0;
            return ds.Tables[0];
        }

        public virtual void LoadDetails()
        {
            BrineDor.LiveServicesCallingCard.CallingCard1 card = new BrineDor.LiveServicesCallingCard.CallingCard1();
            card.id = this.id;

            BrineDor.LiveServicesCallingCard.CallingCard webservice = new BrineDor.LiveServicesCallingCard.CallingCard();
            webservice.CookieContainer = Ellanor.Live.QuasaTia.LoginClass.CookiesCon;
            card = webservice.LoadDetails(card);

            this.callerId = card.callerId;
            this.companyId = card.companyId;
            this.cityId = card.cityId;
            this.sortId = card.sortId;
            this.name = card.name;
            this.nickname = card.nickname;
            this.sex = card.sex;
            this.email = card.email;
            this.qq = card.qq;
            this.msn = card.msn;
            this.tel = card.tel;
            this.handset = card.handset;
            this.skype = card.skype;
            this.website = card.website;
            this.address = card.address;
            this.remark = card.remark;
            this.country = card.country;
            this.state = card.state;
            this.city = card.city;
            this.sortName = card.sortName;
            this.createServicerId = card.createServicerId;
            this.createTime = card.createTime;
            this.lastServicerId = card.lastServicerId;
            this.lastChangedTime = card.lastChangedTime;
        }

        public Int32 Id { get { return id; } }
        public Int32 CallerId { get { return callerId; } }
        public String Name { get { return name; } }
        public Int32 Sex { get { return sex; } }
        public String Email { get { return email; } }
        public String QQ { get { return qq; } }
        public String Tel { get { return tel; } }
        public String Handset { get { return handset; } }
        public String Address { get { return address; } }
        public String City { get { return city; } }
        public String Remark { get { return remark; } }
        public String SortName { get { return sortName; } }
    }
}
