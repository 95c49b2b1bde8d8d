/*
 * Runs the recharge screen for buying Immortal Stones. Preset buttons or a numeric field set the
 * amount, and the Cost label shows the price at 0.1 per stone. Each payment button checks the
 * amount before it acts: Alipay asks for confirmation and then passes the amount to
 * RechargeEnc.CreateDiamondOrder, WeChat only shows a notice, and PayPal orders straight away.
 * Balance payment asks for a password and then posts an order form from a coroutine. The amount
 * field's text is the state every handler reads, so it must hold a whole number before the price
 * or order code parses it.
 */
using System;
using System.Collections;
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace ET
{
    public class RechargeLayer : GameBase
    {
        /// <summary>
        /// The four preset buttons each write a fixed amount into buyNumInput.
        /// </summary>
        private Button buy100;
        private Button buy200;
        private Button buy500;
        private Button buy1000;
        /// <summary>
        /// Shared amount field; every pricing and ordering step re-reads its text rather than
        /// keeping a separate count.
        /// </summary>
        private InputField buyNumInput;
        private Button weixinBtn;
        private Button zhifubaoBtn;
        private Button paypalBtn;
        /// <summary>
        /// The pair of balance-payment controls: one starts the password flow, the other only shows
        /// how to top up the balance.
        /// </summary>
        private Button btnCyriVioYuE;
        private Button btnCyriVioYuEDes;
        static ushort s_snRechargeOrder;
        /// <summary>
        /// Looks up every control by its path under Bg, so renaming those child objects makes Init
        /// fail with a null reference. It then wires the handlers, and the close button destroys
        /// the whole layer object.
        /// </summary>
        public override void Init()
        {
            // Add all button listeners
            this.buy100 = this.transform.Find("Bg/100").GetComponent<Button>();
            this.buy200 = this.transform.Find("Bg/200").GetComponent<Button>();
            this.buy500 = this.transform.Find("Bg/500").GetComponent<Button>();
            this.buy1000 = this.transform.Find("Bg/1000").GetComponent<Button>();

            this.buyNumInput = this.transform.Find("Bg/NumInputField").GetComponent<InputField>();
            this.weixinBtn = this.transform.Find("Bg/Mode1").GetComponent<Button>();
            this.zhifubaoBtn = this.transform.Find("Bg/Mode2").GetComponent<Button>();
            this.paypalBtn = this.transform.Find("Bg/Mode3").GetComponent<Button>();
            this.btnCyriVioYuE = this.transform.Find("Bg/ModeScye").GetComponent<Button>();
            this.btnCyriVioYuEDes = this.transform.Find("Bg/ModeScyeDes").GetComponent<Button>();
            this.transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(
                () =>
                {
                    Destroy(this.gameObject);
                });

            this.buy100.onClick.AddListener(OnBuy100);
            this.buy200.onClick.AddListener(OnBuy200);
            this.buy500.onClick.AddListener(OnBuy500);
            this.buy1000.onClick.AddListener(OnBuy1000);

            this.buyNumInput.onEndEdit.AddListener(OnEndNumInput);
            this.weixinBtn.onClick.AddListener(OnWeixin);
            this.zhifubaoBtn.onClick.AddListener(OnZhifubao);
            this.paypalBtn.onClick.AddListener(OnPayPal);
            this.btnCyriVioYuE.onClick.AddListener(CyriVioBalanceRecharge);
            this.btnCyriVioYuEDes.onClick.AddListener(CyriVioBalanceRechargeDes);

            // The validator runs on each typed character, while the end-edit listener above runs
            // only when editing finishes.
            this.buyNumInput.onValidateInput = GlobalMethod.ValidateInputPositiveInteger;
        }

        /// <summary>
        /// Each preset calls OnEndNumInput itself because setting text from code does not raise
        /// onEndEdit. For example, 100 makes the Cost label show 10.0 before JumpToLayer runs with
        /// the same arguments for every preset.
        /// </summary>
        private void OnBuy100()
        {
            this.buyNumInput.text = 100.ToString();
            this.OnEndNumInput(this.buyNumInput.text);
            JumpToLayer(0, 4, ScreenArea.Screen_PartI, true);
        }
        private void OnBuy200()
        {
            this.buyNumInput.text = 200.ToString();
            this.OnEndNumInput(this.buyNumInput.text);
            JumpToLayer(0, 4, ScreenArea.Screen_PartI, true);
        }
        private void OnBuy500()
        {
            this.buyNumInput.text = 500.ToString();
            this.OnEndNumInput(this.buyNumInput.text);
            JumpToLayer(0, 4, ScreenArea.Screen_PartI, true);
        }
        private void OnBuy1000()
        {
            this.buyNumInput.text = 1000.ToString();
            this.OnEndNumInput(this.buyNumInput.text);
            JumpToLayer(0, 4, ScreenArea.Screen_PartI, true);
        }

        /// <summary>
        /// Reads the field's text rather than its argument, so both callers price the same value.
        /// An empty field leaves the Cost label unchanged. Otherwise the price is count × 0.1 with
        /// one decimal, e.g. 250 gives 25.0, followed by a unit word chosen by the language
        /// setting.
        /// </summary>
        private void OnEndNumInput(string value)
        {
            if (buyNumInput.text == "")
                return;

            string costStr = "";
            if(PlatformAdaptManage.GetInstance.UseEnglish)
            {
                costStr = (int.Parse(this.buyNumInput.text) * 0.1f).ToString("0.0") + " Yuan";
            }
            else
            {
                costStr = (int.Parse(this.buyNumInput.text) * 0.1f).ToString("0.0") + "元";
            }
            
            this.transform.Find("Bg/Cost").GetComponent<Text>().text = costStr;
        }
        /// <summary>
        /// Checks the amount first, so an invalid entry gets the amount message; a valid entry
        /// still only gets the notice that this payment method is unavailable here.
        /// </summary>
        private void OnWeixin()
        {
            if (!this.CheckBuyNum())
            {
                Msg("请输入合理的仙石数量", "Please enter a reasonable amount of Immortal Stones");
                return;
            }
            Msg("电脑端不支持微信支付，请使用手机端登录后再使用微信支付", "WeChat Pay is not supported on PC. Please log in on mobile to use WeChat Pay.");
        }
        private void OnZhifubao()
        {
            if (!this.CheckBuyNum())
            {
                Msg("请输入合理的仙石数量", "Please enter a reasonable amount of Immortal Stones");
                return;
            }
            
            // The confirmation text computes count × 0.1 in double arithmetic with default
            // formatting, so 500 reads as 50 rather than the label's 50.0. Only the sure callback
            // creates the order, and it re-reads the field at that moment and adds the payment
            // channel tag.
            CreateMakeSure(string.Format("你本次购买的仙石数量为{0}，需要人民币{1}元。由于充值不仅涉及仙石的变化，还影响到了各种充值活动与福利，充值后数据不可逆，所以充值时请认真核对，一旦充值成功将无法退款。", this.buyNumInput.text, int.Parse(this.buyNumInput.text) * 0.1), () =>
            {
                RechargeEnc.CreateDiamondOrder(int.Parse(this.buyNumInput.text), "alipay_web");
            },
            null,string.Format("The quantity of immortal stones you purchased this time is {0}, requiring RMB {1}. Since recharging not only involves changes to the immortal stones, but also affects various recharge activities and benefits, the data after recharging is irreversible. Therefore, please carefully check before recharging, as once the recharge is successful, no refunds will be issued.", this.buyNumInput.text, int.Parse(this.buyNumInput.text) * 0.1), false);
        }
        /// <summary>
        /// Builds a query URL for the web recharge page and opens it in the system browser. The
        /// base address is Global.official_website when the web proxy preference is on. The order
        /// id is a fixed prefix plus a random number from 1000000 to 9999998, because
        /// Random.Range's int upper bound is exclusive.
        /// </summary>
        internal static void ZhifubaoPcRecharge(int nUserId, int nRoleId, int nZoneId, int nSvrId, string strRmb)
        {
            String url = (GamePrefs.IsUseWebProxy? Global.official_website : "http://www.paygame.example/") + "Recharge/BelvovioRecharge?" +
                "userId=" + nUserId + "&itemId=31&orderId=ly2zfb" + UnityEngine.Random.Range(1000000, 9999999) +
                "&money=" + strRmb + "&Game=3&zoneId=" + nZoneId + "&roleId=" + nRoleId +
                "&channelId=CyriVio&svrId=" + Global.GetInstance.ServerId
                + "&factionName=" + WWW.EscapeURL(Global.GetInstance.Fairyland.factionName)
                + "&factionId=" + Global.GetInstance.Fairyland.factionId;

            Application.OpenURL(url);
        }

        /// <summary>
        /// Orders with a fixed count of 1 and skips both CheckBuyNum and confirmation, so the
        /// field's value plays no part here.
        /// </summary>
        private void OnPayPal()
        {
            RechargeEnc.CreateDiamondOrder(1, "paypal");
        }

        /// <summary>
        /// Registers spoken labels for each control in Screen_PartI in the listed order.
        /// </summary>
        public override void AddComponentTts()
        {
            this.CreateMainMenuElement("购买100仙石", "Buy 100 Immortal Stones", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, this.buy100, GesturesElementControl.GEC_NONE, null, null);
            this.CreateMainMenuElement("购买200仙石", "Buy 200 Immortal Stones", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, this.buy200, GesturesElementControl.GEC_NONE, null, null);
            this.CreateMainMenuElement("购买500仙石", "Buy 500 Immortal Stones", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, this.buy500, GesturesElementControl.GEC_NONE, null, null);
            this.CreateMainMenuElement("购买1000仙石", "Buy 1000 Immortal Stones", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, this.buy1000, GesturesElementControl.GEC_NONE, null, null);
            this.CreateMainMenuElement("购买仙石数量", "Buy Immortal Stones Amount", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, this.buyNumInput, GesturesElementControl.GEC_NONE, null, null);

            // This entry has empty labels and a callback, so its speech is built from the Cost
            // label each time it is read and reflects the current amount.
            this.CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(this.UpdateCostText), ScreenArea.Screen_PartI, null, this.transform.Find("Bg/Cost"), GesturesElementControl.GEC_NONE, null, null);
            this.CreateMainMenuElement("微信支付", "WeChat Pay", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, this.weixinBtn, GesturesElementControl.GEC_NONE, null, null);
            this.CreateMainMenuElement("支付宝支付", "Alipay", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, this.zhifubaoBtn, GesturesElementControl.GEC_NONE, null, null);
            this.CreateMainMenuElement("PayPal支付", "PayPal", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, this.paypalBtn, GesturesElementControl.GEC_NONE, null, null);
            this.CreateMainMenuElement("首创余额支付", "CyriVio Balance Pay", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, this.btnCyriVioYuE, GesturesElementControl.GEC_NONE, null, null);
            this.CreateMainMenuElement("首创余额支付说明", "CyriVio Balance Pay Description", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, this.btnCyriVioYuEDes, GesturesElementControl.GEC_NONE, null, null);
        }

        /// <summary>
        /// Answers only sound-text updates; other update types leave cb untouched. It reads the
        /// Cost label, so before any amount is priced it speaks whatever that label first holds.
        /// </summary>
        void UpdateCostText(ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Payment required: " + this.transform.Find("Bg/Cost").GetComponent<Text>().text;
                }
                else
                {
                    cb.SoundString = "需要支付" + this.transform.Find("Bg/Cost").GetComponent<Text>().text;
                }       
            }
        }
        /// <summary>
        /// After the amount check, sets up a password input dialog whose tip states the price as
        /// count × 0.1 with one decimal. The typed password is trimmed and passed to the coroutine
        /// only when the user confirms.
        /// </summary>
        private void CyriVioBalanceRecharge()
        {
            if (!this.CheckBuyNum())
            {
                Msg("请输入合理的仙石数量","Please enter a reasonable amount of Immortal Stones");
                return;
            }

            CreateInputSure((obj) =>
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    obj.Tip = "Buying " + this.buyNumInput.text + " Immortal Stones requires " + (int.Parse(this.buyNumInput.text) * 0.1f).ToString("0.0") + " CyriVio Balance. Please enter bank password to confirm. (Follow WeChat OA 'examplegame_oa', use bottom menu More Services -> Balance Recharge to top up account balance. Use this account to log in to CyriVio games to use balance for game characters.)";
                    
                    obj.inputTtsName = "Bank Password";
                }
                else
                {
                    obj.Tip = "购买" + this.buyNumInput.text + "仙石需要" + (int.Parse(this.buyNumInput.text) * 0.1f).ToString("0.0") + "首创余额，请输入银行密码确认充值。（关注微信公众号“examplegame_oa”，通过底部菜单的更多服务-余额充值可充值到账号余额，使用此账号登录首创游戏后可使用首创余额支付充值到游戏角色）";

                    obj.inputTtsName = "银行密码";
                }

                // Masks the typed characters.
                obj.Input.contentType = InputField.ContentType.Password;
                obj.OnSure = () =>
                {
                    StartCoroutine(CyriVioBalanceRechargeIEnumerator(obj.Input.text.Trim()));
                };
            }, false, true);
        }

        /// <summary>
        /// Shows how to top up the account balance and adds a button that opens the balance
        /// recharge page in the system browser. The amount is not checked here.
        /// </summary>
        void CyriVioBalanceRechargeDes()
        {
            CreateDialog((dl) =>
            {
                string url = "http://www.paygame.example/recharge-balance";
                string tip = "";
                string buttonText = "";
                if(PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    tip = "Follow WeChat OA 'examplegame_oa', use bottom menu More Services -> Balance Recharge to top up account balance. Use this account to log in to CyriVio games to use balance for game characters. You can also open the recharge webpage via browser to use Alipay to top up account balance." + url;
                    buttonText = "Open Alipay Recharge Page";
                }
                else
                {
                    tip = "关注微信公众号“examplegame_oa”，通过底部菜单的更多服务-余额充值可充值到账号余额，使用此账号登录首创游戏后可使用首创余额支付充值到游戏角色。也可以通过浏览器直接打开充值网页使用支付宝充值到账号余额。" + url;
                    buttonText = "打开支付宝充值界面";
                }
                
                dl.SetContent("", tip);
                dl.AddOption(buttonText, () =>
                {
                    Application.OpenURL(url);
                });
            });
        }

        /// <summary>
        /// TryParse leaves num at 0 when the text is empty, not a number, or too large for an int,
        /// so those cases fail along with zero and negative input.
        /// </summary>
        bool CheckBuyNum()
        {
            int num = 0;
            int.TryParse(buyNumInput.text, out num);
            return num > 0;
        }

        /// <summary>
        /// Posts the balance order as a form and waits for the response inside the coroutine. The
        /// amount is read when the coroutine starts, so later edits to the field do not change it.
        /// </summary>
        IEnumerator CyriVioBalanceRechargeIEnumerator(string strPwdPlain)
        {
            string strUrl = Global.official_website + "orders/Recharge/pay-by-balance";

            WWWForm form = new WWWForm();
            form.AddField("GameId", "3");
            form.AddField("ItemId", "36");
            // The password is sent only after Aip.GetPwdMd5 transforms it.
            form.AddField("InsurePass", Aip.GetPwdMd5(strPwdPlain));

            form.AddField("UserId", Global.GetInstance.UserID.ToString());
            // Order id is a fixed prefix plus a random number; the int Random.Range excludes its
            // upper bound.
            form.AddField("SenderOrderId", "ly2scye" + UnityEngine.Random.Range(1000000, 9999999));
            // Two decimals here, e.g. 100 stones gives 10.00, unlike the one-decimal label.
            form.AddField("Amount", (int.Parse(this.buyNumInput.text) * 0.1f).ToString("0.00"));
            form.AddField("RoleId", Global.GetInstance.Fairyland.RoleId);
            form.AddField("ZoneId", Global.GetInstance.ZoneId);
            form.AddField("ServerId", Global.GetInstance.ServerId);
            form.AddField("ChannelId", "300"); 
            form.AddField("FactionId", Global.GetInstance.Fairyland.factionId);
            
            var headers = new Dictionary<string, string>();
            // Headers are filled before the request is created, since WWW takes them only in its
            // constructor.
            Global.CheckAddHostWWW(headers);
            WWW www = new WWW(strUrl, form.data, headers);
            yield return www;

            // With no transport error the body is read as JsRet. The message shown is the error
            // field whatever issucceed holds, and issucceed is only logged.
            if (string.IsNullOrEmpty(www.error))
            {
                // 请求充值成功
                Debug.Log("Http Ret：" + www.text);
                JsRet j = JsonUtility.FromJson<JsRet>(www.text);
                Debug.Log("CyriVioBalanceRecharge,jsRet.issucceed=" + j.issucceed + ",jsRet.error=" + j.error);
                Msg(j.error);
            }
            else
            {
                // On an HTTP error the body may still carry a JSON error with a Message field. If
                // parsing throws, the raw error and body are logged and a generic network message
                // is shown.
                try
                {
                    JsErrorRet jErr = JsonUtility.FromJson<JsErrorRet>(www.text);
                    Msg(jErr.Message);
                }
                catch
                {
                    Debug.LogWarning(www.error + ",\r\n" + www.text);
                    Msg("网络连接失败", "Network connection failure");
                }
            }
        }

        /// <summary>
        /// Field names must match the JSON keys exactly, because JsonUtility maps by name and needs
        /// [Serializable]. Missing keys leave the defaults, false and null.
        /// </summary>
        [Serializable]
        class JsRet
        {
            public bool issucceed;
            public string error;
        }
        /// <summary>
        /// Error body read on failed requests; Success is parsed but not read here.
        /// </summary>
        [Serializable]
        class JsErrorRet
        {
            public bool Success;
            public string Message;
        }
    }
}
