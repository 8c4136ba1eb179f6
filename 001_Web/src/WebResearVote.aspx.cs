/*
 * Records a survey vote submitted from the page. The first load stores a click flag in view state
 * and a five-character verification code in the session. On submit, the survey id is taken from
 * the Info text and the survey's settings are loaded. The vote must then pass, in this order, the
 * repeat-voter rules, the login rule, a check that every required question has an answer and, when
 * enabled, a two-click verification code step. Only then is each chosen option saved, a cookie
 * set, the IP recorded and the browser sent to the result page.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using DataAccess;
using web.User;
using webBase;


namespace Web
{
	public class WebResearVote : System.Web.UI.Page
	{
		protected int IsAnonymity;//指定是否以匿名方式投票，0=不是匿名方式投票，1=是匿名方式投票
		protected int restrictObject;//指定是否有投票者限制
		protected int restrictMode;//指定投票者限制方式
		protected int restrictTime;//指定间隔时间
		protected int IsVerify;//指定是否开启验证
		protected int bigClassPkId;
		protected string VerifyCode;//验证码
		protected DateTime generateDate;//验证码生成时间

		/// <summary>
		/// i is shared by the parsing loop and both question passes, and is reset before each use.
		/// </summary>
		protected int i;//用于循环
		protected int questionNum;//问题数量
		protected int optionNum;//选项数量
		protected string ClientID;
		#region Web 窗体设计器生成的代码

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label VoteInfo;
		protected System.Web.UI.WebControls.Panel verify;
		protected System.Web.UI.WebControls.TextBox code;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox Info;
		protected System.Web.UI.WebControls.TextBox Data;
		protected System.Web.UI.WebControls.Button Save1;

		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				// 0 means the next submit on a survey with verification only reveals the code
				// panel; the code stored in the session below is what the second submit is
				// compared with.
				ViewState["IsFirstClick"]=0;
				//获取客户端ID
				ClientID= Request["ClientID"].ToString();
				//生成随机数
				Session["verifycode"]=ConvertString.RndString(5); 
			}
		}

		//投票
		protected void Save1_Click(object sender, System.EventArgs e)
		{
			getAparams();
			UserPageBase loginUser=new UserPageBase();
			DateTime now;
			now=new DateTime();
			now=System.DateTime.Now;//指定当前时间
			string IPstring=Request.UserHostAddress;
			// The numeric IP is what the interval check and the saved answers use.
			long IPpr=IPtolong(IPstring);//换算为整型值
			//取得投票对象与参数
			GetData objGetData3=new GetData();
			DataSet dsGet3=new DataSet();
			dsGet3=objGetData3.WebResearSpecialNameByBigClassId(bigClassPkId);

			if(dsGet3.Tables["table"].Rows.Count==0)
			{
				// If there are no settings for this survey id, the submit ends without a message.
				return;                                                                                                                                                                                   
			}
			
			IsVerify=Convert.ToInt32(dsGet3.Tables["table"].Rows[0]["IsVerify"].ToString());
			IsAnonymity=Convert.ToInt32(dsGet3.Tables["table"].Rows[0]["IsAnonymity"].ToString());
			restrictMode=Convert.ToInt32(dsGet3.Tables["table"].Rows[0]["restrictMode"].ToString());
			restrictObject=Convert.ToInt32(dsGet3.Tables["table"].Rows[0]["restrictObject"].ToString());
			restrictTime=Convert.ToInt32(dsGet3.Tables["table"].Rows[0]["restrictTime"].ToString());
			// restrictObject 1 applies the repeat checks only to visitors without a login, 2
			// applies them to everyone, and 0 to no one; a restrictTime of 0 turns off both modes.
			switch(this.restrictObject)
			{
				case 1://匿名方式投票
					if(loginUser.UserName=="")
					{
						switch(this.restrictMode)
						{
							case 1://同一台机器IP不能重复投票
								if(restrictTime!=0)
								{
									//判断同一IP重投票
									if(Request.Cookies["cookIp"]!=null)
									{
										// Mode 1 compares the IP in the cookie set by AddCookies
										// with the current address; the cookie lasts one day
										// whatever restrictTime is.
										if(Request.Cookies["cookIp"]["researip"].ToString()==Request.UserHostAddress.ToString())
										{
											VoteInfo.Text="同一IP不能重复进行投票！";
											return;
										}
									}
								}
								break;
							case 2://计算两次投票间隔

								if(restrictTime!=0)
								{
									GetData objGetData2=new GetData();
									DataSet dsGet2=new DataSet();
									dsGet2=objGetData2.WebResearVoteIPByPkId(bigClassPkId,IPpr);
									if(dsGet2.Tables["table"].Rows.Count!=0)
									{
										DateTime dbDate=Convert.ToDateTime(dsGet2.Tables["table"].Rows[0]["date"]);
										TimeSpan timespan=now-dbDate;
										// Mode 2 rejects a vote from an IP whose recorded vote is
										// no older than restrictTime hours: with 24, a vote 10
										// hours ago is refused and one 30 hours ago is allowed.
										if(timespan.TotalHours<=restrictTime)
										{
											VoteInfo.Text="你的IP不能重复投票！";
											return;
										}
									}
								}
								break;
						}
					}
					break;
				case 2:
					switch(restrictMode)
					{
						case 1://同一台机器IP不能重复投票
							if(restrictTime!=0)
							{
								//判断同一IP重投票
								if(Request.Cookies["cookIp"]!=null)
								{
									if(Request.Cookies["cookIp"]["researip"].ToString()==Request.UserHostAddress.ToString())
									{
										VoteInfo.Text="同一IP不能重复进行投票！";
										return;
									}
								}
							}
							break;
						case 2://计算两次投票间隔

							if(restrictTime!=0)
							{
								GetData objGetData2=new GetData();
								DataSet dsGet2=new DataSet();
								dsGet2=objGetData2.WebResearVoteIPByPkId(bigClassPkId,IPpr);
								
								// Here the interval is checked only when exactly one IP row comes
								// back, whereas the anonymous branch accepts any non-zero count.
								if(dsGet2.Tables["table"].Rows.Count==1)
								{
									DateTime dbDate=Convert.ToDateTime(dsGet2.Tables["table"].Rows[0]["date"]);
									TimeSpan timespan=now-dbDate;
									if(timespan.TotalHours<=restrictTime)
									{
										VoteInfo.Text="你的IP不能重复投票！";
										return;
									}
								}
							}
							break;
					}
					break;
				case 0:break;//可匿名匿名投票
			}
			//检查是否有登录
			if(this.IsAnonymity==1)
			{
				if(loginUser.UserName=="")
				{
					VoteInfo.Text="提交此投票需要登录！";
					return;
				}
			}
			//当无投票时不可以投票
			if (Data.Text.ToString() == "") 
			{
				return;
			}

			#region 检查必选项问题是否都答了
			//-------读取问题与答案字符串并分解两个字符串到二维数组中去--------------------------
			string AnswerAndQuest=Data.Text;
			// Each question chunk is *digits| followed by option entries, each made of <ID%n%ID>,
			// one of =, , or &, and <Text%...%Text>|, for example *3|<ID%12%ID>=<Text%%Text>|.
			string sItemRegular="\\*\\d+\\|(<ID%\\d+%ID>[=,&]{1}<Text%.*?%Text>\\|)*";//取得问题和答案的字符之间的格式形式
			Regex regex=new Regex(sItemRegular);
			Match m = regex.Match(AnswerAndQuest,0);
			// Holds at most 100 chunks; one more match would make the next store throw.
			string[] ask=new string[100];//问题数组
			i = 0;
			while(m.Success)
			{
				ask[i]=m.Value;
				m=m.NextMatch();
				i++;
			}
			questionNum=i;	//问题数量

			//判断必选问题是否都做了
			//分解字符串成可用的数组
			GetData objGetData=new GetData();
			DataSet dsGet=new DataSet();
			dsGet=objGetData.WebResearQuestionByBigClassId(bigClassPkId);		
			dsGet.Tables[0].TableName="tb_question";
			i=0;
			// Chunks are matched to questions by position, skipping questions with no options, so
			// the client must send them in the same order as these rows; the number after * is not
			// used.
			foreach(DataRow dr in dsGet.Tables["tb_question"].Rows)
			{
				if (Convert.ToInt32(dr["optionsCount"].ToString())!=0)
				{
					int pkId=Convert.ToInt32(dr["pkId"].ToString());
					int NotNull=Convert.ToInt32(dr["NotNull"].ToString());

					string sAnswer=ask[i];//从问题数组中指定一个问题;
					string sOption="<ID%(\\d+)%ID>([=,&]{1})<Text%(.*?)%Text>\\|";
					Regex regex1=new Regex(sOption);
					Match m1 = regex1.Match(sAnswer,0);//根据正则表达式来获取选项的具体描述
						
					string[] optionId=new string[100];//问题数组中的选项ID
					string[] optionCheck=new string[100];//问题数组中的选项内容
					string[] optionMessage=new string[100];//问题数组中的文字内容
					int k=0;//包含答案数
					this.optionNum=0;//包含选项数
					// k counts answered options: = always counts, & counts only when it has text,
					// and , never does. A required question whose chunk gives a k of 0 stops the
					// vote.
					while(m1.Success)
					{
						optionId[optionNum]=m1.Groups[1].Value;
						optionCheck[optionNum]=m1.Groups[2].Value;
						optionMessage[optionNum]=m1.Groups[3].Value;
						m1=m1.NextMatch();
						if(optionCheck[optionNum]=="=")
						{
							k++;
						}
						if(optionCheck[optionNum]=="&"&&optionMessage[optionNum]!="")
						{
							k++;
						}
						optionNum++;
					}
					//如果问题含有必答的选项时
					if(NotNull==1)
					{
						if(k==0)
						{
							VoteInfo.Text="还有必选问题没有选择，请填写完整再投票！";
							return;
						}
					}
					//指向下一个问题
					i=i+1;
				}//检查必选项结束
			}
			#endregion

			#region 检查验证码
			if(IsVerify==1)
			{
				if(Convert.ToInt32(ViewState["IsFirstClick"])==0)//若是第一次点击提交则出来验证码
				{
					VoteInfo.Text="提交此投票需要验证码";
					verify.Visible=true;
					ViewState["IsFirstClick"]=1;//一但提交投票，则指定验证码为显示状态
					return;
				}
				else
				{
					// On the second click, a missing or empty session code is reported as expired.
					// A wrong code is replaced, so each code gets one attempt, and a correct one
					// is also replaced so it cannot be reused.
					string GenerateCode20=(string)Session["verifycode"];
					VerifyCode=code.Text;
					if(GenerateCode20==null||GenerateCode20=="")
					{
						VoteInfo.Text="验证码已过期，请重新提交";
						return;
					}
					else
					{
						if(GenerateCode20!=VerifyCode)
						{
							VoteInfo.Text="验证码错误，请重新提交";
							Session["verifycode"]=ConvertString.RndString(5); 
							return;
						}	
						Session["verifycode"]=ConvertString.RndString(5); 
					}
				}				
			}
			else
			{
				verify.Visible=false;
			}
			#endregion

			#region 保存到数据库中

			//保存到数据库中
			i=0;
			// The same parse runs again; this pass writes answers and is reached only when every
			// required question passed above.
			foreach(DataRow dr in dsGet.Tables["tb_question"].Rows)
			{
				if (Convert.ToInt32(dr["optionsCount"].ToString())!=0)
				{
					int pkId=Convert.ToInt32(dr["pkId"].ToString());
					int NotNull=Convert.ToInt32(dr["NotNull"].ToString());

					string sAnswer=ask[i];//从问题数组中指定一个问题;
					string sOption="<ID%(\\d+)%ID>([=,&]{1})<Text%(.*?)%Text>\\|";
					Regex regex1=new Regex(sOption);
					Match m1 = regex1.Match(sAnswer,0);//根据正则表达式来获取选项的具体描述
						
					string[] optionId=new string[100];//问题数组中的选项ID
					string[] optionCheck=new string[100];//问题数组中的选项内容
					string[] optionMessage=new string[100];//问题数组中的文字内容
					int k=0;//包含答案数
					this.optionNum=0;//包含选项数
					while(m1.Success)
					{
						optionId[optionNum]=m1.Groups[1].Value;
						optionCheck[optionNum]=m1.Groups[2].Value;
						optionMessage[optionNum]=m1.Groups[3].Value;
						m1=m1.NextMatch();

						if(optionCheck[optionNum]=="=")
						{
							k++;
						}
						if(optionCheck[optionNum]=="&"&&optionMessage[k]!="")
						{
							k++;
						}
						optionNum++;
					}
					// Options marked = are saved with an empty message, and & options only when
					// they carry text, which is saved with them; , options are never saved.
					for(int j=0;j<optionNum;j++)
					{
						//当是单选，或多选时
						if(optionCheck[j]=="=")
						{
							int optionId2=Convert.ToInt32(optionId[j]);
							saveAnswer(pkId,optionId2,IPpr,"",now,loginUser.UserName);
						}
						//当含有文键时
						else if(optionCheck[j]=="&"&&optionMessage[j]!=""&&optionMessage[j]!=null)
						{
							int optionId2=Convert.ToInt32(optionId[j]);
							saveAnswer(pkId,optionId2,IPpr,optionMessage[j],now,loginUser.UserName);
						}	
					}
					//指向下一个问题
					i=i+1;
				}
			}
			#endregion

			//添加Cookie
			AddCookies();
			#region 修改投票人数记录表
			//修改IP表记录
			ModifyData objModifyData=new ModifyData();
			// Stores this IP and time for the survey after all answers are saved.
			objModifyData.WebResearAnswerAddIP(bigClassPkId,IPpr,now);
			#endregion
			VoteInfo.Text="投票成功！";
			// Redirect ends the response, so the success text above is not rendered.
			Response.Redirect("WebResearResultPole.aspx?bigClassPkId="+bigClassPkId);
		}

		/// <summary>
		/// 保存到数据库中
		/// </summary>
		/// <param name="questionId"></param>
		/// <param name="optionsId"></param>
		/// <param name="IP"></param>
		/// <param name="Message"></param>
		/// <param name="NowDate"></param>
		/// <param name="UserName"></param>
		protected void saveAnswer(int questionId,int optionsId,long IP,string Message,DateTime NowDate,string UserName)
		{
			ModifyData modifyData=new ModifyData();//保存到数据库
			modifyData.WebResearAnswerAdd(questionId,optionsId,IP,Message,NowDate,UserName);
		}
		//将IP字符型转整型
		protected long IPtolong(string IP)
		{
			long result=0;
			long x=1000000000;
			long y=1000000;
			long z=1000;
			string ip=IP;
			string[] strip=ip.Split('.');
			if(strip.Length!=4)
			{
				byte[] b=System.Net.IPAddress.Parse(ip).GetAddressBytes();
				// Anything not split into four parts is parsed as an address, and the two 8-byte
				// halves of its bytes are XORed, which needs a 16-byte IPv6 address.
				return BitConverter.ToInt64(b,0)^BitConverter.ToInt64(b,8);
			}

			result=Convert.ToInt32(strip[0])*x+Convert.ToInt32(strip[1])*y+Convert.ToInt32(strip[2])*z+Convert.ToInt32(strip[3]);
			return result;

		}
		//添加Cookie
		protected void AddCookies()
		{
			HttpCookie cookies=new HttpCookie("cookIp");
			cookies["researip"]=Request.UserHostAddress.ToString();			
			cookies.Expires=DateTime.Now.AddDays(1);//Cookies保存的时间
			Response.Cookies.Add(cookies);
		}

		//获取bigClassPkId
		protected void getAparams()
		{
			string iInfo=this.Info.Text.Trim();
			string[] strInfo=iInfo.Split('=');
			// Info is read as id=...; with no = the id becomes 0.
			if(strInfo.Length==1)
				this.bigClassPkId=0;
			else
				this.bigClassPkId=Convert.ToInt32(strInfo[0].ToString());
		}
	}
}
