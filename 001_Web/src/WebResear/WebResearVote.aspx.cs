/*
 * Receives a submitted survey and stores its answers. On the first request only, Page_Load reads
 * ClientID, seeds a code in session and writes a waiting notice. Save1_Click reads the survey id
 * from the Info box and loads that survey's settings. It then either hands off to SavedAnswer when
 * IsSaved is 1, or runs the vote path: repeat-vote checks, the login rule, parsing Data per
 * question with a required-answer check, an optional verification code, replacing the user's
 * earlier answers, recording the address, and a per-survey state update. The fields i and
 * optionNum are counters that each method resets before use.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using webBase;
using DataAccess;

namespace web.WebResear
{
    public partial class WebResearVote : System.Web.UI.Page
    {
        /// <summary>
        /// Survey id set by getAparams. Every lookup, delete and save below uses it, so SavedAnswer
        /// depends on Save1_Click having set it first.
        /// </summary>
        protected int bigClassPkId;
        protected int i;
        protected int questionNum;
        protected int optionNum;
        /// <summary>
        /// Filled from the survey's settings row in Save1_Click. restrictObject picks who the
        /// repeat-vote rules apply to; restrictMode picks the cookie check (1) or the stored-time
        /// check (2); restrictTime is the window in hours.
        /// </summary>
        protected int IsVerify;
        protected int IsAnonymity;
        protected int restrictMode;
        protected int restrictObject;
        protected int restrictTime;
        protected string VerifyCode;
        protected DateTime generateDate;
        protected string ClientID;
        /// <summary>
        /// The numeric values match the survey ids handled at the end of Save1_Click. The member
        /// name, for example "Fifth" for 9, is the text passed to WebResearUpdateResearState.
        /// </summary>
        public enum ResearName
        {
            First = 4 ,
            Forth  = 5 ,
            SecondResear  = 6 ,
            Third  = 7 ,
            Second  = 8 ,
            Fifth  = 9,
            Sixth  = 10 ,
            FirstSchoolInfo  = 11
        };
        protected int IsSaved
        {
            get
            {
                // Returns 0 when IsSaved is absent or not an integer; a value of 1 routes
                // Save1_Click to SavedAnswer.
                try
                {
                    if (Request.QueryString[ "IsSaved" ] != null)
                        return Convert.ToInt32(Request.QueryString[ "IsSaved" ].ToString());
                    else
                        return 0;
                }
                catch
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Marks this browser with its current address for one day; restrictMode 1 refuses a later
        /// vote while this cookie holds the same address as the request.
        /// </summary>
        protected void AddCookies()
        {
            HttpCookie a0Ip = new HttpCookie( "cookIp" );
            a0Ip[ "researip" ] = Request.UserHostAddress.ToString();
            a0Ip.Expires = DateTime.Now.AddDays( 1 );
            Response.Cookies.Add( a0Ip );
        }
        protected void getAparams()
        {
            string a0parms = Info.Text.Trim();
            string[] a1parms;
            char[] a0Split = { '=' };
            // Only the text before the first '=' is used, so "9=x" gives 9. Text with no '=' gives
            // 0, and a non-numeric first part throws.
            a1parms = a0parms.Split( a0Split );
            if ( a1parms.Length == 1 )
            {
                bigClassPkId = 0;
                return;
            }
            bigClassPkId = Convert.ToInt32( a1parms[ 0 ].ToString() );
        }

        protected long IPtolong( string IP )
        {
            long ip_long = 0 , ip_x1 = 1000000000 , ip_x2 = 1000000 , ip_x3 = 1000 , ip_x4 = 1;
            string SIP = IP;
            string[] sip_array;
            char[] a0Split = { '.' };
            sip_array = SIP.Split(a0Split);
            if ( sip_array.Length != 4 )
            {
                byte[] b = System.Net.IPAddress.Parse( SIP ).GetAddressBytes();
                return BitConverter.ToInt64( b, 0 ) ^ BitConverter.ToInt64( b, 8 );
            }
            ip_long = Convert.ToInt32(sip_array[0]) * ip_x1 + Convert.ToInt32(sip_array[1]) * ip_x2 + Convert.ToInt32(sip_array[2]) * ip_x3 + Convert.ToInt32(sip_array[3]) * ip_x4;
            return ip_long;
        }

        protected void Page_Load( object sender , EventArgs e )
        {
            if ( !IsPostBack )
            {
                // Request[...] searches the query string, form, cookies and server variables; the
                // first request must carry ClientID, or this line throws.
                ClientID = Request[ "ClientID" ].ToString();
                // Seeds the session code that the verification step in Save1_Click compares with
                // code.Text.
                Session[ "verifycode" ] = ConvertString.RndString( 5 );
                // Written and flushed before the page renders, so this notice reaches the browser
                // ahead of the page markup.
                Response.Write( "<html><head></head><body>正在提交，请耐心等候！</body></html>" );
                Response.Flush();
            }
        }
        protected void saveAnswer( int questionId , int optionsId , long IP , string Message, DateTime NowDate , string UserName )
        {
            ModifyData modifyData = new ModifyData();
            modifyData.WebResearAnswerAdd( questionId , optionsId , IP , Message , NowDate , UserName);
        }
        /// <summary>
        /// Takes the same arguments as saveAnswer but stores through WebResearAnswerAddForSave, the
        /// call SavedAnswer uses.
        /// </summary>
        protected void saveAnswerForSave( int questionId, int optionsId, long IP, string Message, DateTime NowDate, string UserName )
        {
            ModifyData modifyData = new ModifyData();
            modifyData.WebResearAnswerAddForSave( questionId, optionsId, IP, Message, NowDate, UserName );
        }
        protected void Save1_Click( object sender , EventArgs e )
        {
            getAparams();
            web.User.UserPageBase userBase = new web.User.UserPageBase();
            DateTime NowDate = new DateTime();
            // One timestamp serves every answer, the repeat-vote time check and the address record
            // of this submission.
            NowDate = DateTime.Now;
            string SIP = Request.UserHostAddress;
            long IP = IPtolong( SIP );
            GetData a0WebResearSpecialName = new GetData();
            DataSet a0IsVerify = a0WebResearSpecialName.WebResearSpecialNameByBigClassId( bigClassPkId );
            // An unknown survey id ends the click silently, with no message set.
            if ( a0IsVerify.Tables[ "table" ].Rows.Count == 0 )
                return;
            else
            {
                IsVerify = Convert.ToInt32( a0IsVerify.Tables[ "table" ].Rows[ 0 ][ "IsVerify" ].ToString() );
                IsAnonymity = Convert.ToInt32( a0IsVerify.Tables[ "table" ].Rows[ 0 ][ "IsAnonymity" ].ToString() );
                restrictMode = Convert.ToInt32( a0IsVerify.Tables[ "table" ].Rows[ 0 ][ "restrictMode" ].ToString() );
                restrictObject = Convert.ToInt32( a0IsVerify.Tables[ "table" ].Rows[ 0 ][ "restrictObject" ].ToString() );
                restrictTime = Convert.ToInt32( a0IsVerify.Tables[ "table" ].Rows[ 0 ][ "restrictTime" ].ToString() );
            }
            // Saving is handled before the repeat-vote, login, required-answer and verification
            // checks, so none of them apply to it; SavedAnswer only requires a logged-in user.
            if ( IsSaved == 1 )
            {
                SavedAnswer();
                return;
            }
            // Acts as the default message: any later return that sets no message of its own, such
            // as an empty Data box, leaves this text showing.
            VoteInfo.Text = "还有必选问题没有选择，请填写完整再投票！";
            DataSet dsIP;
            DateTime IPNowDate = DateTime.Now;
            string userName = userBase.UserName;
            switch ( restrictObject )
            {
                // With restrictObject 1 only anonymous visitors are limited; logged-in users skip
                // the repeat checks.
                case 1:
                    if (userName == "")
                    {
                        switch ( restrictMode )
                        {
                            case 1:
                                // Refuses the vote only while restrictTime is nonzero and the
                                // cookie from AddCookies holds the same address; the cookie lasts
                                // one day whatever restrictTime says.
                                if ( restrictTime != 0 && Request.Cookies[ "cookIp" ] != null && Request.Cookies[ "cookIp" ][ "researip" ].ToString() == Request.UserHostAddress.ToString() )
                                {
                                    VoteInfo.Text = "同一IP不能重复进行投票！";
                                    return;
                                }
                                break;
                            case 2:
                                if ( restrictTime != 0 )
                                {
                                    GetData ObjectIP = new GetData();
                                    dsIP = ObjectIP.WebResearVoteIPByPkId( bigClassPkId, IP );
                                    if ( dsIP.Tables[ "table" ].Rows.Count != 0 )
                                    {
                                        IPNowDate = Convert.ToDateTime( dsIP.Tables[ "table" ].Rows[ 0 ][ "date" ] );
                                        TimeSpan ts = NowDate - IPNowDate;
                                        // Example: with restrictTime 24 and a stored date 10 hours
                                        // ago, 10 <= 24, so the vote is refused; a date 30 hours
                                        // ago lets it through.
                                        if ( ts.TotalHours <= restrictTime )
                                        {
                                            VoteInfo.Text = "你的IP不能重复投票！";
                                            return;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    break;
                // With restrictObject 2 the same cookie or stored-time rules apply to every
                // visitor, logged in or not.
                case 2:
                    switch ( restrictMode )
                    {
                        case 1:
                            if ( restrictTime != 0 && Request.Cookies[ "cookIp" ] != null && Request.Cookies[ "cookIp" ][ "researip" ].ToString() == Request.UserHostAddress.ToString() )
                            {
                                VoteInfo.Text = "同一IP不能重复进行投票！";
                                return;
                            }
                            break;
                        case 2:
                            if ( restrictTime != 0 )
                            {
                                GetData ObjectIP = new GetData();
                                dsIP = ObjectIP.WebResearVoteIPByPkId( bigClassPkId, IP );
                                // Here the time check runs only when exactly one stored row comes
                                // back, whereas the anonymous branch above checks whenever any row
                                // exists.
                                if ( dsIP.Tables[ "table" ].Rows.Count == 1 )
                                {
                                    IPNowDate = Convert.ToDateTime( dsIP.Tables[ "table" ].Rows[ 0 ][ "date" ] );
                                    TimeSpan ts = NowDate - IPNowDate;
                                    if ( ts.TotalHours <= restrictTime )
                                    {
                                        VoteInfo.Text = "你的IP不能重复投票！";
                                        return;
                                    }
                                }
                            }
                            break;
                    }
                    break;
            }
            // An IsAnonymity value of 1 requires a logged-in user.
            if ( IsAnonymity == 1 && userName == "" )
            {
                VoteInfo.Text = "提交此投票需要登录！";
                return;
            }
            if (Data.Text.ToString() != "")
            {
                // Splits Data into one chunk per question. Each chunk is "*", digits and "|", then
                // option tokens: <ID%id%ID>, a mark of '=', ',' or '&', then <Text%text%Text>|.
                // Example: "*3|<ID%17%ID>=<Text%%Text>|<ID%18%ID>,<Text%%Text>|" is one chunk in
                // which option 17 is chosen and option 18 is not.
                string partern = @"\*\d+\|(<ID%\d+%ID>[=,&]{1}<Text%.*?%Text>\|)*";
                string sourceString = Data.Text;
                Regex r = new Regex( partern );
                Match m = r.Match( sourceString , 0 );
                // Holds at most 100 chunks. Chunks are later paired with question rows by
                // position, not by the number after '*'.
                string[] question = new string[ 100 ];
                i = 0;
                while ( m.Success )
                {
                    question[ i ] = m.Value;
                    m = m.NextMatch();
                    i++;
                }
                questionNum = i;
                DataSet dsQuestion = new DataSet();
                dsQuestion = ( new GetData() ).WebResearQuestionByBigClassId( bigClassPkId );
                // Renamed so both loops below can look the table up as tb_question.
                dsQuestion.Tables[ 0 ].TableName = "tb_question";
                i = 0;
                foreach ( DataRow dataRow in dsQuestion.Tables[ "tb_question" ].Rows )
                {
                    // Questions without options have no chunk, so they are skipped without
                    // advancing i. The chunks must line up in order with the remaining rows; a row
                    // left without a chunk gets null text, which Regex.Match rejects.
                    if ( Convert.ToInt32( dataRow[ "optionsCount" ].ToString() ) == 0 )
                        continue;
                    int questionId = Convert.ToInt32( dataRow[ "pkId" ].ToString() );
                    int NotNull = Convert.ToInt32( dataRow[ "NotNull" ].ToString() );
                    string questionText = question[ i ];
                    partern = @"<ID%(\d+)%ID>([=,&]{1})<Text%(.*?)%Text>\|";
                    r = new Regex( partern );
                    m = r.Match( questionText , 0 );
                    string[] OptionsId = new string[ 100 ];
                    string[] OptionsChoosed = new string[ 100 ];
                    string[] Optionstext = new string[ 100 ];
                    int qestionChooseNum = 0;
                    optionNum = 0;
                    while ( m.Success )
                    {
                        OptionsId[ optionNum ] = m.Groups[ 1 ].Value;
                        OptionsChoosed[ optionNum ] = m.Groups[ 2 ].Value;
                        Optionstext[ optionNum ] = m.Groups[ 3 ].Value;
                        m = m.NextMatch();
                        // '=' marks a chosen option, '&' counts only when its typed text is
                        // non-empty, and ',' counts as neither.
                        if ( OptionsChoosed[ optionNum ] == "=" )
                            qestionChooseNum++;
                        if ( OptionsChoosed[ optionNum ] == "&" && Optionstext[ optionNum ] != "" )
                            qestionChooseNum++;
                        optionNum++;
                    }
                    // This pass only validates, so a missing required answer stops before any
                    // earlier answers are deleted or new ones written.
                    if ( NotNull == 1 && qestionChooseNum == 0 )
                    {
                        VoteInfo.Text = "还有必选问题没有选择，请填写完整再投票！";
                        return;
                    }
                    i++;
                }
                if ( IsVerify == 1 )
                {
                    // When a code is required, two clicks are needed: the first only reveals the
                    // verify panel and sets the ViewState flag, and the next postback checks the
                    // entered code.
                    if ( ViewState[ "IsFirstClick" ] == null )
                    {
                        VoteInfo.Text = "提交此投票需要验证码";
                        verify.Visible = true;
                        ViewState[ "IsFirstClick" ] = 1;
                        return;
                    }
                    else
                    {
                        string SCode = ( string ) Session[ "verifycode" ];
                        VerifyCode = code.Text;
                        // No stored code means the session expired or lost it.
                        if ( ( SCode == null ) || ( SCode == "" ) )
                        {
                            VoteInfo.Text = "验证码已过期，请重新提交";
                            return;
                        }
                        if ( SCode != VerifyCode )
                        {
                            VoteInfo.Text = "验证码错误，请重新提交";
                            // A wrong entry replaces the code, so each code allows a single
                            // attempt.
                            Session[ "verifycode" ] = ConvertString.RndString( 5 );
                            return;
                        }
                        // A correct code is replaced too, so it cannot be used for another
                        // submission.
                        Session[ "verifycode" ] = ConvertString.RndString( 5 );
                    }
                }
                else
                    verify.Visible = false;
                DeleteData deleteAnswer = new DeleteData();
                // Logged-in voters lose their earlier answers for this survey first, so a
                // resubmission replaces them; anonymous answers are only ever added.
                if ( userName != "" )
                    deleteAnswer.WebResearAnswerByResearIdAndUserName( bigClassPkId, userName );
                i = 0;
                foreach ( DataRow dataRow in dsQuestion.Tables[ "tb_question" ].Rows )
                {
                    if ( Convert.ToInt32( dataRow[ "optionsCount" ].ToString() ) == 0 )
                        continue;
                    int questionId = Convert.ToInt32( dataRow[ "pkId" ].ToString() );
                    int NotNull = Convert.ToInt32( dataRow[ "NotNull" ].ToString() );
                    string questionText = question[ i ];
                    partern = @"<ID%(\d+)%ID>([=,&]{1})<Text%(.*?)%Text>\|";
                    r = new Regex( partern );
                    m = r.Match( questionText , 0 );
                    string[] OptionsId = new string[ 100 ];
                    string[] OptionsChoosed = new string[ 100 ];
                    string[] Optionstext = new string[ 100 ];
                    int qestionChooseNum = 0;
                    optionNum = 0;
                    while ( m.Success )
                    {
                        OptionsId[ optionNum ] = m.Groups[ 1 ].Value;
                        OptionsChoosed[ optionNum ] = m.Groups[ 2 ].Value;
                        Optionstext[ optionNum ] = m.Groups[ 3 ].Value;
                        m = m.NextMatch();
                        if(OptionsChoosed[optionNum]=="=")
                            qestionChooseNum++;
                        if(OptionsChoosed[optionNum]=="&"&&Optionstext[optionNum]!="")
                            qestionChooseNum++;
                        optionNum++;
                    }
                    // Each '=' option is saved with an empty message, and each '&' option with
                    // text saves that text as the message; ',' options are not saved.
                    for ( int j = 0; j < optionNum; j++ )
                    {
                        if ( OptionsChoosed[ j ] == "=" )
                        {
                            int optionId = Convert.ToInt32( OptionsId[ j ] );
                            saveAnswer( questionId , optionId , IP , "", NowDate, userName);
                        }
                        else if ( ( OptionsChoosed[ j ] == "&" ) && ( Optionstext[ j ] != "" ) )
                        {
                            int optionId = Convert.ToInt32( OptionsId[ j ] );
                            saveAnswer( questionId , optionId , IP , Optionstext[ j ], NowDate, userName);
                        }
                    }
                    i++;
                }
                // Sets the cookie read by restrictMode 1, then stores the survey id, the address
                // number and the time.
                AddCookies();
                ModifyData ObjectIP = new ModifyData();
                ObjectIP.WebResearAnswerAddIP( bigClassPkId, IP, NowDate );
                if ( IsSubmitSchoolInfo == 1 )
                    VoteInfo.Text = "保存成功！";
                else
                {
                    VoteInfo.Text = "投票成功！";
                    // The script reloads the window that opened this page.
                    Response.Write("<script>window.opener.location.reload();window.onload = null;var IsReflash=1;</script>");
                }
                ModifyData modifyResearState = new ModifyData();
                // Survey ids 4 to 11 map to ResearName members, and each name is passed with the
                // user name, which is empty for anonymous voters. Other ids update no state.
                switch ( bigClassPkId )
                {
                    case 4:
                        modifyResearState.WebResearUpdateResearState( ResearName.First.ToString(), userName);
                        break;
                    case 5:
                        modifyResearState.WebResearUpdateResearState( ResearName.Forth.ToString(), userName);
                        break;
                    case 6:
                        modifyResearState.WebResearUpdateResearState( ResearName.SecondResear.ToString(), userName);
                        break;
                    case 7:
                        modifyResearState.WebResearUpdateResearState( ResearName.Third.ToString(), userName);
                        break;
                    case 8:
                        modifyResearState.WebResearUpdateResearState( ResearName.Second.ToString(), userName);
                        break;
                    case 9:
                        modifyResearState.WebResearUpdateResearState( ResearName.Fifth.ToString(), userName);
                        break;
                    case 10:
                        modifyResearState.WebResearUpdateResearState( ResearName.Sixth.ToString(), userName);
                        break;
                    case 11:
                        modifyResearState.WebResearUpdateResearState(ResearName.FirstSchoolInfo.ToString(), userName);
                        break;
                }
                // An IsShowResult value of 1 sends the voter on to the bar result page for this
                // survey.
                if (IsShowResult == 1)
                    Response.Redirect("WebResearResultPole.aspx?bigClassPkId=" + bigClassPkId);
            }
        }
        protected void SavedAnswer()
        {
            web.User.UserPageBase userBase = new web.User.UserPageBase();
            // Saving is tied to a user name, so anonymous visitors are refused.
            if ( userBase.UserName == "" )
            {
                VoteInfo.Text = "保存失败，请重新登录！";
                return;
            }
            DateTime NowDate = new DateTime();
            NowDate = DateTime.Now;
            string SIP = Request.UserHostAddress;
            long IP = IPtolong(SIP);
            string partern = @"\*\d+\|(<ID%\d+%ID>[=,&]{1}<Text%.*?%Text>\|)*";
            string sourceString = Data.Text;
            Regex r = new Regex( partern );
            Match m = r.Match( sourceString , 0 );
            string[] question = new string[ 100 ];
            i = 0;
            while ( m.Success )
            {
                question[ i ] = m.Value;
                m = m.NextMatch();
                i++;
            }
            DataSet dsQuestion = new DataSet();
            dsQuestion = ( new GetData() ).WebResearQuestionByBigClassId( bigClassPkId );
            dsQuestion.Tables[ 0 ].TableName = "tb_question";
            i = 0;
            DeleteData deleteAnswer = new DeleteData();
            // Removes the user's existing answers for this survey before the loop writes the new
            // set; no required-answer check is made.
            deleteAnswer.WebResearAnswerByResearIdAndUserName( bigClassPkId, userBase.UserName );
            foreach ( DataRow dataRow in dsQuestion.Tables[ "tb_question" ].Rows )
            {
                if ( Convert.ToInt32( dataRow[ "optionsCount" ].ToString() ) == 0 )
                    continue;
                int questionId = Convert.ToInt32( dataRow[ "pkId" ].ToString() );
                int NotNull = Convert.ToInt32( dataRow[ "NotNull" ].ToString() );
                string questionText = question[ i ];
                partern = @"<ID%(\d+)%ID>([=,&]{1})<Text%(.*?)%Text>\|";
                r = new Regex( partern );
                m = r.Match( questionText , 0 );
                string[] OptionsId = new string[ 100 ];
                string[] OptionsChoosed = new string[ 100 ];
                string[] Optionstext = new string[ 100 ];
                int qestionChooseNum = 0;
                optionNum = 0;
                while ( m.Success )
                {
                    OptionsId[ optionNum ] = m.Groups[ 1 ].Value;
                    OptionsChoosed[ optionNum ] = m.Groups[ 2 ].Value;
                    Optionstext[ optionNum ] = m.Groups[ 3 ].Value;
                    m = m.NextMatch();
                    if ( OptionsChoosed[ optionNum ] == "=" )
                        qestionChooseNum++;
                    if ( OptionsChoosed[ optionNum ] == "&" && Optionstext[ optionNum ] != "" )
                        qestionChooseNum++;
                    optionNum++;
                }
                for ( int j = 0; j < optionNum; j++ )
                {
                    if ( OptionsChoosed[ j ] == "=" )
                    {
                        int optionId = Convert.ToInt32( OptionsId[ j ] );
                        saveAnswerForSave( questionId, optionId, IP, "", NowDate, userBase.UserName );
                    }
                    else if ( ( OptionsChoosed[ j ] == "&" ) && ( Optionstext[ j ] != "" ) )
                    {
                        int optionId = Convert.ToInt32( OptionsId[ j ] );
                        saveAnswerForSave( questionId, optionId, IP, Optionstext[ j ], NowDate, userBase.UserName );
                    }
                }
                i++;
            }
            VoteInfo.Text = "保存成功！";
        }
        protected int IsSubmitSchoolInfo
        {
            get
            {
                try
                {
                    // Returns 0 when absent or not an integer; a value of 1 shows the saved
                    // message instead of the vote message and skips the reload of the opening
                    // window.
                    if ( Request.QueryString[ "IsSubmitSchoolInfo" ] != null )
                        return Convert.ToInt32( Request.QueryString[ "IsSubmitSchoolInfo" ].ToString() );
                    else
                        return 0;
                }
                catch
                {
                    return 0;
                }
            }
        }
        protected int IsShowResult
        {
            get
            {
                try
                {
                    // Returns 0 when absent or not an integer.
                    if ( Request.QueryString[ "IsShowResult" ] != null )
                        return Convert.ToInt32( Request.QueryString[ "IsShowResult" ].ToString() );
                    else
                        return 0;
                }
                catch
                {
                    return 0;
                }
            }
        }
    }
}
