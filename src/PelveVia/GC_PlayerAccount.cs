/*
 * Holds a serializable account record. Change merges a possibly partial record, such as one parsed
 * by ChangeByJson, into this one and then saves the player data. The static checks test account
 * fields with regexes and show a localized error tip on the first failure.
 */
using UnityEngine;
using PelveVia.UI;
using System.Text.RegularExpressions;
using System.Reflection;

namespace PelveVia {
	namespace Player {
		[System.Serializable]
		public class GC_PlayerAccount {
			public int accountId = -1;
			/// name character [4,32]. 账号：只能使用 “a-z A-z 0-9 _ @”。
			public string account = "";
			public string phoneNum = "";
			public string email = "";
			/// password character [4,32]. 密码：全字符 4 - 32位。
			public string password = "";
			/// nickName character [4,32]. 昵称，可重名，全字符。
			public string nickName = "";
			public string countryId = "";
			public int inviterId = -1;
			public string superiors = "";
			public int status = -1;
			public int deleted = -1;
			public int activeAfter = -1;
			public string ctime = "";
			public string accessToken = "";
			public int sex = -1;
			public int isGuest = 0;
			/// <summary>
			/// A value of -1 or "" in ad means "not sent", so these fields can never be cleared
			/// back to empty this way. isGuest and sex are copied unconditionally from whatever ad
			/// holds. Each call also saves through GC.Player.Data.
			/// </summary>
			public void Change(GC_PlayerAccount ad){
				if (ad.accountId != -1) accountId = ad.accountId;
				if (ad.account != "") account = ad.account;
				if (ad.phoneNum != "") phoneNum = ad.phoneNum;
				if (ad.email != "") email = ad.email;
				if (ad.password != "") password = ad.password;
				if (ad.nickName != "") nickName = ad.nickName;
				if (ad.countryId != "") countryId = ad.countryId;
				if (ad.inviterId != -1) inviterId = ad.inviterId;
				if (ad.superiors != "") superiors = ad.superiors;
				if (ad.status != -1) status = ad.status;
				if (ad.deleted != -1) deleted = ad.deleted;
				if (ad.activeAfter != -1) activeAfter = ad.activeAfter;
				if (ad.ctime != "") ctime = ad.ctime;
				if (ad.accessToken != "") accessToken = ad.accessToken;
				isGuest = ad.isGuest;
				sex = ad.sex;
				GC.Player.Data.Save ();
			}
			public void ChangeByJson(string json){
				GC_PlayerAccount ad = JsonUtility.FromJson<GC_PlayerAccount> (json);
				Change (ad);
			}
			/// <summary>
			/// Logs every public field found by reflection, replacing the password and accessToken
			/// values with "***".
			/// </summary>
			public void Trace(){
				string s = "";
				System.Type type = typeof (GC_PlayerAccount);
				FieldInfo[] info = type.GetFields ();
				foreach (FieldInfo item in info) {
					object value = (item.Name == "password" || item.Name == "accessToken") ? "***" : item.GetValue (this);
					s += item.Name + ": " + value + "\n";
				}
				Debug.Log (s);
			}
			/// <summary>
			/// Later checks run only while earlier ones pass, so at most one error tip appears.
			/// </summary>
			public static bool IsLoginLegal(GC_PlayerAccount ad){
				bool isFinish = true;
				if (isFinish) isFinish = IsAccountLegal (ad.account);
				if (isFinish) isFinish = IsPwsLegal (ad.password);
				return isFinish;
			}
			/// <summary>
			/// Account and password are always checked, while nickName and email are checked only
			/// when they are not empty.
			/// </summary>
			public static bool IsRegLegal(GC_PlayerAccount ad){
				bool isFinish = true;
				if (isFinish) isFinish = IsAccountLegal (ad.account);
				if (isFinish) isFinish = IsPwsLegal (ad.password);
				if (isFinish && ad.nickName != "") isFinish = IsNicknameLegal (ad.nickName);
				if (isFinish && ad.email != "") isFinish = IsEmailLegal (ad.email);
				return isFinish;
			}
			public static bool IsAccountLegal(string str){
				// The account must be 4 to 32 characters long and use only letters, digits, _ and
				// @.
				string reg = @"^[0-9a-zA-Z_@]{4,32}$";
				Regex r = new Regex (reg, RegexOptions.IgnoreCase); 
				bool isOk = true;
				if (!r.IsMatch (str)) {
					GC_UITips.Tips (GC.Localization.Dict.GetDictByTag ("player.login.form.accountError"), 3, TipsStyle.Error, TipsPos.Center);
					isOk = false;
				}
				return isOk;
			}
			public static bool IsPwsLegal(string str){
				// The password can be any 4 to 32 characters except line breaks, because "." does
				// not match a newline.
				string reg = @"^.{4,32}$"; 
				Regex r = new Regex (reg, RegexOptions.IgnoreCase); 
				bool isOk = true;
				if (!r.IsMatch (str)) {
					GC_UITips.Tips (GC.Localization.Dict.GetDictByTag ("player.login.form.pwsError"), 3, TipsStyle.Error, TipsPos.Center);
					isOk = false;
				}
				return isOk;
			}
			public static bool IsNicknameLegal(string str){
			    string reg = @"^.{4,32}$";
			    Regex r = new Regex(reg, RegexOptions.IgnoreCase);
			    bool isOk = true;
			    if (!r.IsMatch(str)) {
			    	GC_UITips.Tips(GC.Localization.Dict.GetDictByTag("player.login.form.nicknameError"), 3, TipsStyle.Error, TipsPos.Center);
					isOk = false;
			    }
			    return isOk;
			}
			public static bool IsEmailLegal(string str){
				// Leading and trailing spaces are allowed. The local part is letters, digits, _
				// and -, optionally with dotted parts, followed by dotted domain labels and a
				// final label of 2 to 5 characters.
				string reg = @"^\s*([A-Za-z0-9_-]+(\.\w+)*@(\w+\.)+\w{2,5})\s*$";
				Regex r = new Regex(reg, RegexOptions.IgnoreCase);
				bool isOk = true;
				if (!r.IsMatch(str)) {
					GC_UITips.Tips(GC.Localization.Dict.GetDictByTag("player.login.form.emailError"), 3, TipsStyle.Error, TipsPos.Center);
					isOk = false;
				}
				return isOk;
			}
		}
	}
}
