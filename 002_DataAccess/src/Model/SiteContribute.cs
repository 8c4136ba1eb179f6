using System;

namespace DataAccess.Model
{
	/// <summary>
	/// 类名：SiteContribute
	/// 描述: 投稿 实体类，封装所有属性。
	/// </summary>
	[Serializable]
	public class SiteContribute
	{
		/// <summary>
		/// 业务构造函数
		/// </summary>
		public SiteContribute()
		{}
		#region

		/// <summary>
		/// 带全部属性的构造函数
		/// <param name="pkId"> 主键 </param>
		/// <param name="intactTitle"> 完整标题 </param>
		/// <param name="author"> 作者 </param>
		/// <param name="authorMail"> 作者email </param>
		/// <param name="copyFrom"> 新闻来源 </param>
		/// <param name="copyFromLink"> 新闻来源链接 </param>
		/// <param name="about"> 新闻摘要 </param>
		/// <param name="pageType"> 静态化类型 1:静态化全部页面;2:自动分页静态化;3:不用静态化页面 </param>
		/// <param name="autoPageCharNum"> 自动分页每页的字符数 </param>
		/// <param name="content"> 新闻正文 </param>
		/// <param name="updateTime"> 更新时间 </param>
		/// <param name="state"> 所在状态，0表示已通过并发布，1表示未审核，2表示审核不通过，3表示发布更新稿，4表示发布更新新稿 </param>
		/// <param name="bigClassId"> 大类编号 </param>
		/// <param name="updateIp"> 更新Ip </param>
		/// <param name="auditRemark"> 审核备注 </param>
		/// <param name="userName"> 更新人用户名 </param>
		/// <param name="newsId"> 新闻编号 </param>
		/// <param name="originalNewsId"> 源编号 </param>
		/// </summary>
        public SiteContribute(int pkId,string intactTitle,string author,string authorMail,string copyFrom,string copyFromLink,string about,int pageType,int autoPageCharNum,string content,DateTime updateTime,int state,int bigClassId,string updateIp,string auditRemark,string userName,int newsId,int originalNewsId)
		{
			// Arguments must follow the long signature exactly. The six int parameters can be
			// swapped without any compile error.
			this._pkId = pkId;
			this._intactTitle = intactTitle;
			this._author = author;
			this._authorMail = authorMail;
			this._copyFrom = copyFrom;
			this._copyFromLink = copyFromLink;
			this._about = about;
			this._pageType = pageType;
			this._autoPageCharNum = autoPageCharNum;
			this._content = content;
			this._updateTime = updateTime;
			this._state = state;
			this._bigClassId = bigClassId;
			this._updateIp = updateIp;
			this._auditRemark = auditRemark;
			this._userName = userName;
			this._newsId = newsId;
			this._originalNewsId = originalNewsId;
		}
		#endregion

		#region Model

		/// <summary>
		/// [Serializable] means binary serialization stores these protected fields by name.
		/// Renaming one breaks data that was stored earlier.
		/// </summary>
		protected int _pkId;
		/// <summary>
		/// 主键
		/// </summary>
        public int PkId
		{
			set{ _pkId = value;}
			get{return _pkId;}
		}
		protected string _intactTitle;
		/// <summary>
		/// 完整标题
		/// </summary>
        public string IntactTitle
		{
			set{ _intactTitle = value;}
			get{return _intactTitle;}
		}
		protected string _author;
		/// <summary>
		/// 作者
		/// </summary>
        public string Author
		{
			set{ _author = value;}
			get{return _author;}
		}
		protected string _authorMail;
		/// <summary>
		/// 作者email
		/// </summary>
        public string AuthorMail
		{
			set{ _authorMail = value;}
			get{return _authorMail;}
		}
		protected string _copyFrom;
		/// <summary>
		/// 新闻来源
		/// </summary>
        public string CopyFrom
		{
			set{ _copyFrom = value;}
			get{return _copyFrom;}
		}
		protected string _copyFromLink;
		/// <summary>
		/// 新闻来源链接
		/// </summary>
        public string CopyFromLink
		{
			set{ _copyFromLink = value;}
			get{return _copyFromLink;}
		}
		protected string _about;
		/// <summary>
		/// 新闻摘要
		/// </summary>
        public string About
		{
			set{ _about = value;}
			get{return _about;}
		}
		/// <summary>
		/// Only 1, 2 and 3 are described, and nothing here keeps the value in that range.
		/// </summary>
		protected int _pageType;
		/// <summary>
		/// 静态化类型 1:静态化全部页面;2:自动分页静态化;3:不用静态化页面
		/// </summary>
        public int PageType
		{
			set{ _pageType = value;}
			get{return _pageType;}
		}
		/// <summary>
		/// The descriptions pair this with PageType 2 (auto paging). It is not checked here.
		/// </summary>
		protected int _autoPageCharNum;
		/// <summary>
		/// 自动分页每页的字符数
		/// </summary>
        public int AutoPageCharNum
		{
			set{ _autoPageCharNum = value;}
			get{return _autoPageCharNum;}
		}
		protected string _content;
		/// <summary>
		/// 新闻正文
		/// </summary>
        public string Content
		{
			set{ _content = value;}
			get{return _content;}
		}
		/// <summary>
		/// Holds DateTime.MinValue until it is set.
		/// </summary>
		protected DateTime _updateTime;
		/// <summary>
		/// 更新时间
		/// </summary>
        public DateTime UpdateTime
		{
			set{ _updateTime = value;}
			get{return _updateTime;}
		}
		/// <summary>
		/// Only 0 to 4 are described, and nothing rejects other values. A new instance starts at 0,
		/// which reads as published.
		/// </summary>
		protected int _state;
		/// <summary>
		/// 所在状态，0表示已通过并发布，1表示未审核，2表示审核不通过，3表示发布更新稿，4表示发布更新新稿
		/// </summary>
        public int State
		{
			set{ _state = value;}
			get{return _state;}
		}
		protected int _bigClassId;
		/// <summary>
		/// 大类编号
		/// </summary>
        public int BigClassId
		{
			set{ _bigClassId = value;}
			get{return _bigClassId;}
		}
		protected string _updateIp;
		/// <summary>
		/// 更新Ip
		/// </summary>
        public string UpdateIp
		{
			set{ _updateIp = value;}
			get{return _updateIp;}
		}
		protected string _auditRemark;
		/// <summary>
		/// 审核备注
		/// </summary>
        public string AuditRemark
		{
			set{ _auditRemark = value;}
			get{return _auditRemark;}
		}
		protected string _userName;
		/// <summary>
		/// 更新人用户名
		/// </summary>
        public string UserName
		{
			set{ _userName = value;}
			get{return _userName;}
		}
		protected int _newsId;
		/// <summary>
		/// 新闻编号
		/// </summary>
        public int NewsId
		{
			set{ _newsId = value;}
			get{return _newsId;}
		}
		/// <summary>
		/// 0 until set. Nothing here checks how it relates to NewsId.
		/// </summary>
		protected int _originalNewsId;
		/// <summary>
		/// 源编号
		/// </summary>
        public int OriginalNewsId
		{
			set{ _originalNewsId = value;}
			get{return _originalNewsId;}
		}

		#endregion
	}
}
