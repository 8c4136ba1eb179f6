/*
 * Holds one account application, with unit, login, region, contact and SMS consent fields. Its
 * static methods pass insert, paged list, detail, update and delete calls on to the ModifyData and
 * GetData classes. Each of those methods builds a new ModifyData or GetData for its single call
 * and returns that call's result unchanged. Instances carry no database behaviour of their own;
 * they are the data handed to those calls.
 */
using System.Data;

namespace DataAccess.Model
{
    /// <summary>
    /// 开户申请
    /// </summary>
    public class UserApply
    {
        #region Private Variables

        //主键
        private int _pkId;
        //单位名称
        private string _unitName;
        //IBE
        private string _ibe;
        //用户名
        private string _userName;
        //密码
        private string _password;
        //所在区域-省
        private string _province;
        //所在区域-市
        private string _city;
        //所在区域-县
        private string _county;
        //单位性质
        private int _unitType;
        //联系电话
        private string _phone;
        //邮箱
        private string _email;
        //是否同意及时接收站
        private int _allowSendSms;
        //是否同意申请领用短信提醒
        private int _allowSmsRemind;
        //备注(记录新用户数量)
        private string _memo;

        #endregion

        #region Public Properties

        /// <summary>
        /// 主键(PkId)
        /// </summary>
        public int PkId
        {
            // The properties below are plain backing-field accessors, and none of them checks or
            // changes the value.
            get { return _pkId; }
            set { _pkId = value; }
        }

        /// <summary>
        /// 单位名称(UnitName)
        /// </summary>
        public string UnitName
        {
            get { return _unitName; }
            set { _unitName = value; }
        }

        /// <summary>
        /// IBE(IBE)
        /// </summary>
        public string IBE
        {
            get { return _ibe; }
            set { _ibe = value; }
        }

        /// <summary>
        /// 用户名(UserName)
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// 密码(Password)
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// 所在区域-省(Province)
        /// </summary>
        public string Province
        {
            // The region is held as three separate strings, one per level, with no link between
            // them in this class.
            get { return _province; }
            set { _province = value; }
        }

        /// <summary>
        /// 所在区域-市(City)
        /// </summary>
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        /// <summary>
        /// 所在区域-县(County)
        /// </summary>
        public string County
        {
            get { return _county; }
            set { _county = value; }
        }

        /// <summary>
        /// 单位性质(UnitType)
        /// </summary>
        public int UnitType
        {
            // A numeric code held as given; this class defines no values for it.
            get { return _unitType; }
            set { _unitType = value; }
        }

        /// <summary>
        /// 联系电话(Phone)
        /// </summary>
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        /// <summary>
        /// 邮箱(Email)
        /// </summary>
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// 是否同意及时接收站(AllowSendSms)
        /// </summary>
        public int AllowSendSms
        {
            // An int flag rather than a bool, so any value given is kept as is.
            get { return _allowSendSms; }
            set { _allowSendSms = value; }
        }

        /// <summary>
        /// 是否同意申请领用短信提醒(AllowSmsRemind)
        /// </summary>
        public int AllowSmsRemind
        {
            get { return _allowSmsRemind; }
            set { _allowSmsRemind = value; }
        }

        /// <summary>
        /// 备注(Memo)
        /// </summary>
        public string Memo
        {
            get { return _memo; }
            set { _memo = value; }
        }

        #endregion
        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public UserApply()
        {
        }

        /// <summary>
        /// Sets every property except PkId, which stays 0 until it is set separately.
        /// </summary>
        public UserApply(string unitName, string ibe, string userName, string password, string province, string city, string county, int unitType, string phone, string email, int allowSendSms, int allowSmsRemind, string memo)
        {
            this.UnitName = unitName;
            this.IBE = ibe;
            this.UserName = userName;
            this.Password = password;
            this.Province = province;
            this.City = city;
            this.County = county;
            this.UnitType = unitType;
            this.Phone = phone;
            this.Email = email;
            this.AllowSendSms = allowSendSms;
            this.AllowSmsRemind = allowSmsRemind;
            this.Memo = memo;
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// 申请新用户
        /// </summary>
        public static int Insert(UserApply userApply)
        {
            ModifyData md = new ModifyData();
            // Returns the int that ModifyData.UserApplyInsert gives back.
            return md.UserApplyInsert(userApply);
        }

        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="pageSize">每页显示的数量</param>
        /// <param name="pageIndex">当前页的编号</param>
        /// <param name="pageCount">页的总数</param>
        /// <param name="recordCount">记录总数</param>
        /// <returns></returns>
        public static DataSet List(int pageSize, int pageIndex, ref int pageCount, ref int recordCount)
        {
            GetData gd = new GetData();
            // pageCount and recordCount are passed by ref straight to GetData.UserApplyList, so
            // any values it sets reach the caller.
            return gd.UserApplyList(pageSize, pageIndex, ref pageCount, ref recordCount);
        }

        /// <summary>
        /// 申请详情
        /// </summary>
        /// <param name="pkId">主键</param>
        /// <returns></returns>
        public static DataSet UserApplyDetails(int pkId)
        {
            GetData gd = new GetData();
            // The DataSet is returned as GetData gives it, with no check for an empty result.
            DataSet ds = gd.UserApplyDetails(pkId);
            return ds;
        }

        /// <summary>
        /// 修改申请状态
        /// </summary>
        /// <param name="userApply"></param>
        public static void Update(UserApply userApply)
        {
            ModifyData md = new ModifyData();
            // The whole object goes to ModifyData.UserApplyUpdate, and that method decides which
            // fields are written.
            md.UserApplyUpdate(userApply);
        }

        /// <summary>
        /// 删除申请（用于批准申请）
        /// </summary>
        /// <param name="pkId">主键</param>
        public static void Delete(int pkId)
        {
            ModifyData md = new ModifyData();
            // Only the key is passed; the record is removed through ModifyData.UserApplyDelete.
            md.UserApplyDelete(pkId);
        }

        #endregion
    }
}
