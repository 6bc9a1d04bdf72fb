using System;
using System.Collections.Generic;

using UnityEngine;

using FairyGUI;
using DG.Tweening;
using FacebookUnity = Facebook.Unity.FB;
using FacebookResult = Facebook.Unity.IResult;
using FacebookShareResult = Facebook.Unity.IShareResult;

using GameLib.NotificationCenter;

using GameHTTP;

using CommonUI;
using GameLib;

namespace EducationUI
{
    public class MantoUnlockingNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsrp591p";

        private const string FBLike = "isFbLike";

        private const string InsFollow = "isInsFollow";

        private const string FBShare = "isFbShare";

        private const string VipEffect = "isVipEffect";

        private const string Ads = "isViewAd";
        private const string Dollar = "isUsingDollar";

        private const string FBInvite = "isFbInvite";

        public Controller button;
        public Controller status;
        public GProgressBar timeProgressBar;
        public GGraph rightPos;
        public GGraph middlePos;
        public GGraph leftPos;
        public GemUnlockButton dollarButton;
        public UnLockingToolsButton fbShareButton;
        public UnLockingToolsButton fbLikeButton;
        public UnLockingToolsButton insButton;
        public UnLockingToolsButton adsButton;
        public GImage loadingBg;
        public GTextField ReduceTimeLabel;
        public Transition ReduceTimeAnimation;

        private List<FacebookInvitableFriendData> _showFriendList = new List<FacebookInvitableFriendData>();

        private DateTimeFormatter _dateTimeFormatter;

        private RectProgressBar _progressBar;

        private MantoData _mantoData;
        public MantoData MantoData
        {
            get
            {
                return _mantoData;
            }
            set
            {
                _mantoData = value;
                reload();
            }
        }

        //播放广告
        bool _isPlayAd = false;

        private ReduceTimeStatus _reduceTimeStatus = ReduceTimeStatus.None;
        public ReduceTimeStatus reduceTimeStatus
        {
            get
            {
                return _reduceTimeStatus;
            }
            set
            {
                if (_reduceTimeStatus == value) return;
                this._currentDelay = 0.0f;

                this._reduceTimeStatus = value;

                switch (this.reduceTimeStatus)
                {
                    case ReduceTimeStatus.Loading:
                        runLoadingAction();
                        break;
                    case ReduceTimeStatus.Pause:
                        runPauseAction();
                        break;
                    case ReduceTimeStatus.FBLogin:
                        runFBLoginAction();
                        break;
                    case ReduceTimeStatus.FBShare:
                        runFBShareAction();
                        break;
                    case ReduceTimeStatus.FBInvite:
                        runFBInviteAction();
                        break;
                    case ReduceTimeStatus.ShowAds:
                        runViewAdsAction();
                        break;
                    case ReduceTimeStatus.VipEffect:
                        runVipEffectAction();
                        break;
                    case ReduceTimeStatus.Request:
                        runRequestAction();
                        break;
                    case ReduceTimeStatus.CheckFBLoginReward:
                        break;
                    case ReduceTimeStatus.ShowFBLoginReward:
                        runLoginRewardAction();
                        break;
                    case ReduceTimeStatus.ReduceTime:
                        runReduceTimeAction();
                        break;
                    case ReduceTimeStatus.Over:
                        runOverAction();
                        break;
                }
            }
        }

        // 当前点击的按钮列表
        Dictionary<string, UnLockingToolsButton> unLockingToolsDict = new Dictionary<string, UnLockingToolsButton>();
        
        private string _reduceTimekey;
        private string reduceTimekey
        {
            set
            {
                _reduceTimekey = value;
                updateReduceTimeLabel(_reduceTimekey);
            }
        }

        private MantoAdsLoadingWindow mantoAdsLoadingWindow;

        private float _currentDelay;
        private float _delay;

        private float _whiteStripesStartWidth;
        private float _whiteStripesEndWidth;

        private long _dollarCount;
        //是否观看过广告
        bool isViewAds = false;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose()
        {
            onDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);

            _progressBar = this.timeProgressBar as RectProgressBar;

            _progressBar.countLabel.visible = true;


            fbShareButton.onClick.Add(facebookShareBtnEvent);
            fbLikeButton.onClick.Add(facebookLikeBtnEvent);
            dollarButton.onClick.Add(unlockDollarBtnEvent);
            insButton.onClick.Add(instagramBtnEvent);
            adsButton.onClick.Add(viewAdsBtnEvent);

            unLockingToolsDict[Ads] = adsButton;
            unLockingToolsDict[FBLike] = fbLikeButton;
            unLockingToolsDict[FBShare] = fbShareButton;
            unLockingToolsDict[InsFollow] = insButton;

            Dictionary<string, object> saveTimedata = ConfigHandler<CommonDataHandler>.Instance.saveTimeData;
            this.fbLikeButton.reduceLabel.text = _dateTimeFormatter.GetFormatString(DictionaryConvert.intValue(saveTimedata, FBLike));
            this.fbShareButton.reduceLabel.text = _dateTimeFormatter.GetFormatString(DictionaryConvert.intValue(saveTimedata, FBShare));
            this.insButton.reduceLabel.text = _dateTimeFormatter.GetFormatString(DictionaryConvert.intValue(saveTimedata, InsFollow));

            NotificationCenter.Default.Register("ResourceDataReload", this, (NotificationMessage msg) =>
            {
                if (this.displayObject == null || this.displayObject.isDisposed) return;
                reloadDollarButton();
            });

            NotificationCenter.Default.Register("UserDataReload", this, (NotificationMessage msg) =>
            {
                if (this.displayObject == null || this.displayObject.isDisposed) return;
                reloadSocialButton();
            });

            NotificationCenter.Default.Register("RequestAdResult", this, (NotificationMessage msg) =>
            {
                if (this.displayObject == null || this.displayObject.isDisposed) return;
                reloadAdsButton();
            });

            NotificationCenter.Default.Register("SingleMantoDataReload", this, (NotificationMessage msg) =>
            {
                if (this.displayObject == null || this.displayObject.isDisposed) return;
                MantoData mantoData = msg.UserInfo as MantoData;
                if (this.MantoData != null && mantoData.id == this.MantoData.id)
                {
                    reload();
                }
            });

            NotificationCenter.Default.Register("VipDataReload", this, (NotificationMessage msg) =>
            {
                if (this.displayObject == null || this.displayObject.isDisposed) return;
                VipScoreData vipScoreData = msg.UserInfo as VipScoreData;
                if (vipScoreData == null)
                {
                    return;
                }
                if (vipScoreData.VipId != 2)
                {
                    return;
                }
                if (_mantoData == null || _mantoData.Status != MantoStatus.Unlocking)
                {
                    return;
                }
                reloadAdsButton();
            });

            NotificationCenter.Default.Register("LoginSuccess", this, (NotificationMessage msg) =>
            {
                if (this.displayObject == null || this.displayObject.isDisposed) return;

                Common.Log("接收到facebook登录成功");
                if (reduceTimeStatus == ReduceTimeStatus.FBLogin)
                {
                    this.reduceTimeStatus = ReduceTimeStatus.CheckFBLoginReward;
                    Common.Log("设置状态检查facebook检查奖励状态");
                }
            });

            NotificationCenter.Default.Register("UserBindThirdIdCompleteNotification", this, (NotificationMessage msg) =>
                                                    {
                if (this.displayObject == null || this.displayObject.isDisposed) return;

                Common.Log("接收到用户绑定成功");
                if (reduceTimeStatus == ReduceTimeStatus.CheckFBLoginReward)
                {
                    Common.Log("接收检查状态");
                    Common.Log("当前的key " + _reduceTimekey);
                    HTTPMessage httpMessage = msg.UserInfo as HTTPMessage;
                    //已登录，有奖励
                    if (httpMessage.ErrorCode == ServerErrorCode.NO_ERROR)
                    {
                        reduceTimeStatus = ReduceTimeStatus.ShowFBLoginReward;
                    }
                    else
                    {// 已登录,无奖励
                        if (_reduceTimekey == MantoUnlockingNode.FBShare)
                        {
                            reduceTimeStatus = ReduceTimeStatus.FBShare;
                        }
                        else if (_reduceTimekey == MantoUnlockingNode.FBInvite)
                        {
                            reduceTimeStatus = ReduceTimeStatus.FBInvite;
                        }
                    }
                }
            });


            NotificationCenter.Default.Register(LoginRewardNodeWindow.LoginRewardNodeWindowCloseNotification, this, (NotificationMessage msg) =>
                                                    {
                if (this.displayObject == null || this.displayObject.isDisposed) return;

                if (reduceTimeStatus == ReduceTimeStatus.ShowFBLoginReward)
                {
                    if (_reduceTimekey == MantoUnlockingNode.FBShare)
                    {
                        reduceTimeStatus = ReduceTimeStatus.FBShare;
                    }
                    else if (_reduceTimekey == MantoUnlockingNode.FBInvite)
                    {
                        reduceTimeStatus = ReduceTimeStatus.FBInvite;
                    }
                }
            });

            NotificationCenter.Default.Register("LoginFailed", this, (NotificationMessage msg) =>
            {
                if (this.displayObject == null || this.displayObject.isDisposed) return;

                Common.Log("facebook 登录失败");
                //接收feebback登录错误信息
                if (reduceTimeStatus == ReduceTimeStatus.FBLogin)
                {
                    reduceTimeStatus = ReduceTimeStatus.Over;
                }
            });

            NotificationCenter.Default.Register("AppRequestResult", this, (NotificationMessage msg) =>
            {
                if (this.displayObject == null || this.displayObject.isDisposed) return;
                if (reduceTimeStatus == ReduceTimeStatus.FBInvite)
                {
                    this.reduceTimeStatus = ReduceTimeStatus.Request;
                }
            });

            NotificationCenter.Default.Register("MantoSpeedUpMantoUnlockByTypeResult", this, (NotificationMessage msg) =>
            {
                if (this.displayObject == null || this.displayObject.isDisposed) return;

                WebSocketRequest request = msg.Source as WebSocketRequest;

                HTTPMessage httpMessage = msg.UserInfo as HTTPMessage;

                int mantoId = DictionaryConvert.intValue(request.Params, "mantoId");
                if (this.MantoData == null || mantoId != this.MantoData.id) return;

                string speedupTpye = DictionaryConvert.stringValue(request.Params, "speedUpType");

                if (speedupTpye == "isVipEffect")
                {
                    GameSoundManager.playSFX(CommonDefine.TimeSavingSuccessSFX, 1.0f);
                }

                if (httpMessage.ErrorCode == ServerErrorCode.NO_ERROR)
                {
                    if (reduceTimeStatus == ReduceTimeStatus.Request)
                    {
                        if (_reduceTimekey != MantoUnlockingNode.Dollar)
                        {
                            reduceTimeStatus = ReduceTimeStatus.ReduceTime;
                        }
                        else
                        {
                            reduceTimeStatus = ReduceTimeStatus.Over;
                        }
                    }
                    else
                    {
                        reduceTimeStatus = ReduceTimeStatus.Over;
                    }
                }
                else
                {
                    reduceTimeStatus = ReduceTimeStatus.Over;
                }
            });

            NotificationCenter.Default.Register("PlayAdResult", this, (NotificationMessage msg) =>
            {
                if (this.displayObject == null || this.displayObject.isDisposed) return;

                if (this.MantoData == null) return;

                if (this.MantoData.Status == MantoStatus.Unlocked)
                {
                    reduceTimeStatus = ReduceTimeStatus.Over;
                    return;
                }
                else if (this.MantoData.Status != MantoStatus.Unlocking)
                {
                    return;
                }

                bool success = ObjectConvert.toBool(msg.UserInfo, false);
                
                if (success && _isPlayAd)
                {
                    if (reduceTimeStatus == ReduceTimeStatus.ShowAds)
                    {
                        reduceTimeStatus = ReduceTimeStatus.Request;
                        //设置观看过广告
                        isViewAds = true;
                        _isPlayAd = false;
                    }
                }
                else
                {
                    reduceTimeStatus = ReduceTimeStatus.Over;
                }
            });

            NotificationCenter.Default.Register("PlayAdOut", this, (NotificationMessage msg) =>
            {
                if (this.displayObject == null || this.displayObject.isDisposed) return;

                if (this.MantoData == null) return;

                if(this.MantoData.Status != MantoStatus.Unlocking)
                {
                    return;
                }

                reduceTimeStatus = ReduceTimeStatus.Over;
            });
            
            Timers.inst.AddUpdate(update);

            GlobalController.Instance.OnPause += OnApplicationPause;

            #if UNITY_ANDROID && !UNITY_EDITOR
            GlobalController.Instance.OnFocus += OnApplicationFocus;
            #endif
        }

        private void onDestroy()
        {
            
            NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
            NotificationCenter.Default.RemoveRegister("UserDataReload", this);
            NotificationCenter.Default.RemoveRegister("RequestAdResult", this);
            NotificationCenter.Default.RemoveRegister("SingleMantoDataReload", this);
            NotificationCenter.Default.RemoveRegister("LoginSuccess", this);
            NotificationCenter.Default.RemoveRegister("UserBindThirdIdCompleteNotification", this);
            NotificationCenter.Default.RemoveRegister(LoginRewardNodeWindow.LoginRewardNodeWindowCloseNotification, this);
            NotificationCenter.Default.RemoveRegister("LoginFailed", this);
            NotificationCenter.Default.RemoveRegister("AppRequestResult", this);
            NotificationCenter.Default.RemoveRegister("MantoSpeedUpMantoUnlockByTypeResult", this);
            NotificationCenter.Default.RemoveRegister("PlayAdResult", this);
            NotificationCenter.Default.RemoveRegister("PlayAdOut", this);
            NotificationCenter.Default.RemoveRegister("VipDataReload", this);
            
            Timers.inst.Remove(update);

            if (!GlobalController.beingQuit)
            {
                GlobalController.Instance.OnPause -= OnApplicationPause;
                GlobalController.Instance.OnFocus -= OnApplicationFocus;
            }

            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
            _mantoData = null;
        }

        //刷新时间进度条和加速按钮
        public void reload()
        {
            reloadSocialButton();
            reloadDollarButton();
            reloadAdsButton();

        }

        //刷新社交按钮
        private void reloadSocialButton()
        {
            if (_mantoData == null) return;

            int remainingTime = _mantoData.unlockRemainingTime;

            timeProgressBar.value = (double)((float)remainingTime / (float)_mantoData.unlockCostTime * 100);
            _progressBar.countLabel.text = _dateTimeFormatter.GetFormatString(remainingTime);

            //记录当前进度条宽度
            if (reduceTimeStatus == ReduceTimeStatus.None)
            {
                if (remainingTime <= 0)
                {
                    return;
                }

                 _whiteStripesStartWidth = (float)_progressBar.value / 100 * _progressBar.width;


                //免费广告到达次数
                string adsOver = string.Empty;
                int viewAdLimit = this.MantoData.config.ViewAdLimit;
                int adCount = this.MantoData.viewAdCount;
                if (adCount >= viewAdLimit)
                {
                    adsOver = "NoAds";
                }

                //动作页按钮控制
                string pageKey = string.Empty;
                GameUserData gameUserData = DataHandler<UserDataHandler>.Instance.GameUserData;
                if (!gameUserData.isInsFollow)
                {
                    pageKey = "instagramLike";
                }
                else if (!gameUserData.isFbLike)
                {
                    pageKey = "facebookLike";
                }
                else if (!gameUserData.isFbShare)
                {
                    pageKey = "share";
                }
                else
                {
                    int saveTime = DictionaryConvert.intValue(ConfigHandler<CommonDataHandler>.Instance.saveTimeData, MantoUnlockingNode.FBInvite);
                    if (remainingTime < saveTime)
                    {
                        pageKey = "invite";
                    }
                    else
                    {
                        pageKey = "viewAds";
                    }
                }


                foreach (KeyValuePair<string, UnLockingToolsButton> entry in unLockingToolsDict)
                {
                    reloadButton(entry.Value, entry.Key);
                }

                status.selectedPage = pageKey + adsOver;
            }
        }

        //加载社交按钮
        private void reloadButton(GButton button, string key)
        {
            if (_mantoData == null) return;
            Dictionary<string, object> saveTimedata = ConfigHandler<CommonDataHandler>.Instance.saveTimeData;
            int saveTime = DictionaryConvert.intValue(saveTimedata, key);
            int remainingTime = _mantoData.unlockRemainingTime;
            if (saveTime >= remainingTime)
            {
                button.text = Common.LocalizedStringForKey("Now", true);
            }
            else
            {
                button.text = string.Format(Common.LocalizedStringForKey("-{0}", true), _dateTimeFormatter.GetFormatString(saveTime));

            }
        }

        //刷新广告按钮
        private void reloadAdsButton()
        {
            if (_mantoData == null) return;
            if (reduceTimeStatus != ReduceTimeStatus.None) return;

            //防止有广告没有刷新出来
            #if UNITY_EDITOR
            adsButton.grayed = false;
            #else
            adsButton.grayed = !SingletonData<AdsManager>.Instance.HasVideoAd;
            #endif

            int viewAdLimit = DataHandler<AdModuleDataHandler>.Instance.VipSkipLimitCount;
            int adCount = DataHandler<AdModuleDataHandler>.Instance.VipAlreadySkipAdTotalCount;
            adsButton.vipSkipDescLabel.text = string.Format(Common.LocalizedStringForKey("skip ads ({0}/{1})", true), adCount, viewAdLimit);

            bool privilege = DataHandler<VipDataHandler>.Instance.GetVipScoreData().getPrivilege(VipScoreData.VipPrivilegeType.AdsSkipAdsLimit);
            if (privilege && DataHandler<AdModuleDataHandler>.Instance.vipCanSkipAd)
            {
                adsButton.status.selectedPage = "boost";
            }

            if (_mantoData.unlockRemainingTime <= _mantoData.config.ViewAdMinimumTime)
            {
                adsButton.reduceLabel.text = Common.LocalizedStringForKey("NOW", true);
                adsButton.adsDescLabel.text = Common.LocalizedStringForKey("FINISH", true);
            }
            else
            {
                adsButton.reduceLabel.text = "-" + _mantoData.config.MinusGoldPercentage + "%";
                adsButton.adsDescLabel.text = Common.LocalizedStringForKey("TIME", true);
            }
        }

        private void reloadDollarButton()
        {
            if (_mantoData == null) return;
            {
                _dollarCount = _mantoData.UnlockRemainingCostCount;
                dollarButton.text = ObjectConvert.toString(_dollarCount);
            }
        }

        private void facebookShareBtnEvent()
        {
            reduceTimeStatus = ReduceTimeStatus.Loading;
            reduceTimekey = MantoUnlockingNode.FBShare;
        }

        private void facebookLikeBtnEvent()
        {
            reduceTimeStatus = ReduceTimeStatus.Loading;
            reduceTimekey = MantoUnlockingNode.FBLike;
        }

        private void facebookLikeEvent()
        {
            Application.OpenURL(CommonConfig.GameFacebookWebUrl);
            removeAdsLoadingWindow();
        }

        private void instagramBtnEvent()
        {
            reduceTimeStatus = ReduceTimeStatus.Loading;
            reduceTimekey = MantoUnlockingNode.InsFollow;
        }

        private void instagramEvent()
        {
            Application.OpenURL(CommonConfig.GameInstagramWebUrl);
            removeAdsLoadingWindow();
        }

        private void vipBtnEvent()
        {
            bool privilege = DataHandler<VipDataHandler>.Instance.GetVipScoreData().getPrivilege(VipScoreData.VipPrivilegeType.AdsSkipAdsLimit);
            if (privilege && DataHandler<AdModuleDataHandler>.Instance.vipCanSkipAd)
            {
                int viewAdLimit = DataHandler<AdModuleDataHandler>.Instance.VipSkipLimitCount;
                int adCount = DataHandler<AdModuleDataHandler>.Instance.VipAlreadySkipAdTotalCount;

                if (viewAdLimit - adCount == 1)
                {
                    SimpleAlertWindow simpleAlertWindow = new SimpleAlertWindow(String.Empty, Common.LocalizedStringForKey("vipWatchLastTimeTips", true),
                                                              () =>
                        {
                            reduceTimeStatus = ReduceTimeStatus.Loading;
                            reduceTimekey = MantoUnlockingNode.VipEffect;
                        });
                    SingletonData<PopupManager>.Instance.ShowWindow(simpleAlertWindow);
                    return;
                }
            }
            reduceTimeStatus = ReduceTimeStatus.Loading;
            reduceTimekey = MantoUnlockingNode.VipEffect;
        }

        private void viewAdsBtnEvent()
        {
            bool privilege = DataHandler<VipDataHandler>.Instance.GetVipScoreData().getPrivilege(VipScoreData.VipPrivilegeType.AdsSkipAdsLimit);
            if (privilege && DataHandler<AdModuleDataHandler>.Instance.vipCanSkipAd)
            {
                this.vipBtnEvent();
            }
            else
            {
                if (SingletonData<AdsManager>.Instance.HasVideoAd)
                {
                    reduceTimeStatus = ReduceTimeStatus.Loading;
                    reduceTimekey = MantoUnlockingNode.Ads;
                }
            }
        }

        private void facebookInviteBtnEvent()
        {
            reduceTimeStatus = ReduceTimeStatus.Loading;

            reduceTimekey = MantoUnlockingNode.FBInvite;

        }

        //开始运行

        private void runLoadingAction()
        {
            _delay = 0.3f;
            this.touchable = false;

            if (_reduceTimekey == MantoUnlockingNode.Dollar) return;

            createAdsLoadingWindow();
            //换状态
            status.selectedPage = "adsLoading";
        }

        //加载完成
        private void runPauseAction()
        {
            if (_reduceTimekey == MantoUnlockingNode.FBLike)
            {
                facebookLikeEvent();
            }
            else if (_reduceTimekey == MantoUnlockingNode.InsFollow)
            {
                instagramEvent();
            }
            else if (_reduceTimekey == MantoUnlockingNode.FBShare)
            {
                if (FacebookManager.IsLoggedIn)
                {
                    reduceTimeStatus = ReduceTimeStatus.FBShare;
                }
                else
                {
                    reduceTimeStatus = ReduceTimeStatus.FBLogin;
                }
            }
            else if (_reduceTimekey == MantoUnlockingNode.VipEffect)
            {
                reduceTimeStatus = ReduceTimeStatus.VipEffect;
            }
            else if (_reduceTimekey == MantoUnlockingNode.Ads)
            {
                reduceTimeStatus = ReduceTimeStatus.ShowAds;
            }
            else if(_reduceTimekey == MantoUnlockingNode.Dollar)
            {
                reduceTimeStatus = ReduceTimeStatus.Request;
            }
            else if (_reduceTimekey == MantoUnlockingNode.FBInvite)
            {
                if (FacebookManager.IsLoggedIn)
                {
                    this.reduceTimeStatus = ReduceTimeStatus.FBInvite;
                }
                else
                {
                    this.reduceTimeStatus = ReduceTimeStatus.FBLogin;
                }
            }
        }

        private void runFBLoginAction()
        {
            DataHandler<FacebookManager>.Instance.Login(true);
        }


        private void runFBShareAction()
        {
            FacebookUnity.ShareLink(new System.Uri(CommonConfig.GetAppUrl()),
                                    Common.LocalizedStringForKey("Link Share", true), Common.LocalizedStringForKey("Look I'm sharing a link", true),
                                    new System.Uri(CommonConfig.GetAppUrl()), ShareCallback);
        }

        private void ShareCallback(FacebookShareResult result)
        {
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            {
                Debug.Log("ShareLink Error: " + result.Error);

                reduceTimeStatus = ReduceTimeStatus.Over;
            }
            else if (!String.IsNullOrEmpty(result.PostId))
            {
                // Print post identifier of the shared content
                Debug.Log(result.PostId);
                reduceTimeStatus = ReduceTimeStatus.Over;
            }
            else
            {
                // Share succeeded without postID
                Debug.Log("ShareLink success!");
                reduceTimeStatus = ReduceTimeStatus.Request;
            }
        }

        private void runFBInviteAction()
        {
            _showFriendList.Clear();


            List<string> tokenList = new List<string>();
            foreach (FacebookInvitableFriendData friendData in _showFriendList)
            {
                if(!friendData.Invited)
                {

                    tokenList.Add(friendData.Token);
                }
            }

            DataHandler<FacebookManager>.Instance.AppRequest(Common.LocalizedStringForKey("Invite friends", true), Common.LocalizedStringForKey("Have fun!" , true), tokenList,null, "invite");
        }

        private void runViewAdsAction()
        {
            _isPlayAd = SingletonData<AdsManager>.Instance.ShowVideoAd();
            removeAdsLoadingWindow();
        }

        private void runVipEffectAction()
        {
            reduceTimeStatus = ReduceTimeStatus.Request;
            removeAdsLoadingWindow();
        }

        private void runRequestAction()
        {
            ServerErrorCode errCode = ServerErrorCode.NO_ERROR;
            if (_reduceTimekey != null)
            {
                errCode = DataHandler<MantoDataHandler>.Instance.WebSpeedUpMantoUnlockByType(_mantoData.id, _reduceTimekey);
            }

            if (errCode != ServerErrorCode.NO_ERROR)
            {
                if (errCode == ServerErrorCode.DOLLAR_NOT_ENOUGH)
                {
                    long needDollar = _mantoData.UnlockRemainingCostCount;

                    PopupManager.ProcessErrorCodeForLackCount(errCode, needDollar, unlockDollarBtnEvent);
                }
                else if(errCode == ServerErrorCode.USER_NOT_VIP)
                {
                    PopupManager.ProcessErrorCodeForLackCount(errCode);
                }
                else if(errCode == ServerErrorCode.SPEED_UP_TYPE_WRONG)
                {
                    PopupManager.ProcessErrorCodeForLackCount(errCode);
                }

                reduceTimeStatus = ReduceTimeStatus.Over;
                return;
            }
        }

        private void runReduceTimeAction()
        {
            removeAdsLoadingWindow();
            ReduceTimeAnimation.Play();
            _delay = 2.5f;

            int remainingTime = _mantoData.unlockRemainingTime;



            timeProgressBar.value = (double)((float)remainingTime / (float)_mantoData.unlockCostTime * 100);
            _progressBar.countLabel.text = _dateTimeFormatter.GetFormatString(remainingTime);



            _progressBar.whiteStripes.visible = true;
            ReduceTimeLabel.visible = true;

            _whiteStripesEndWidth = _whiteStripesStartWidth - (float)_progressBar.value / 100 * _progressBar.width;



            _progressBar.whiteStripes.width = _whiteStripesEndWidth;

            Sequence seqWhiteStripes = FairyGUIAction.CreateSequence(_progressBar.whiteStripes);
            seqWhiteStripes.AppendInterval(0.33333334f);
            seqWhiteStripes.Append(GObjectConvert.DoTweenResize(_progressBar.whiteStripes, new Vector2(0, _progressBar.whiteStripes.height), _delay, true));
        }

        private void runOverAction()
        {
            this.touchable = true;
            ReduceTimeLabel.visible = false;


            if (isViewAds)
            {
                //补充条件广告点击一次
                DataHandler<BoostDataHandler>.Instance.checkShow("BoostAdsCount");
                this.isViewAds = false;
            }

            removeAdsLoadingWindow();
        }

        private void updateReduceTimeLabel(string key)
        {
            if (key != Dollar && key != Ads)
            {
                int saveTime = DictionaryConvert.intValue(ConfigHandler<CommonDataHandler>.Instance.saveTimeData, key);
                int remainingTime = _mantoData.unlockRemainingTime;

                if (key == VipEffect)
                {
                    saveTime = _mantoData.unlockRemainingTime;

                    float saveTimef = ObjectConvert.toFloat(saveTime);

                    if (_mantoData.unlockRemainingTime > _mantoData.config.ViewAdMinimumTime)
                    {
                        float r = _mantoData.config.MinusGoldPercentage / 100.0f;
                        saveTimef = saveTimef * r;

                        ReduceTimeLabel.text = "-" + _dateTimeFormatter.GetFormatString(ObjectConvert.toInt(saveTimef));
                        return;
                    }
                }

                if (remainingTime <= saveTime)
                {
                    ReduceTimeLabel.text = "-" + _dateTimeFormatter.GetFormatString(remainingTime);
                }
                else
                {
                    ReduceTimeLabel.text = "-" + _dateTimeFormatter.GetFormatString(saveTime);
                }
            }
            else if (key == Ads)
            {
                float beenToReduceTime = ObjectConvert.toFloat(_mantoData.unlockRemainingTime);//被减少时间

                int currentCount = this.MantoData.viewAdCount;

                if (_mantoData.unlockRemainingTime > _mantoData.config.ViewAdMinimumTime)
                {
                    float val = _mantoData.config.MinusGoldPercentage / 100.0f;
                    beenToReduceTime = beenToReduceTime * val;
                }
                ReduceTimeLabel.text = "-" + _dateTimeFormatter.GetFormatString(ObjectConvert.toInt(beenToReduceTime));
            }
        }

        private void unlockDollarBtnEvent()
        {
            reduceTimekey = MantoUnlockingNode.Dollar;

            if (_dollarCount > 0)
            {
                DataHandler<BoostDataHandler>.Instance.checkShow("BoostUsageDollarCount");
            }

            reduceTimeStatus = ReduceTimeStatus.Loading;
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            OnApplicationFocus(!pauseStatus);
        }

        private void OnApplicationFocus(bool focusStatus)
        {
            if (focusStatus)
            {
                if (reduceTimeStatus == ReduceTimeStatus.Pause)
                {
                    this.reduceTimeStatus = ReduceTimeStatus.Request;
                    return;
                }

                if (reduceTimeStatus == ReduceTimeStatus.FBShare)
                {
                    this.reduceTimeStatus = ReduceTimeStatus.Over;
                    return;
                }
            }
        }


        private void createAdsLoadingWindow()
        {
            if (mantoAdsLoadingWindow != null) return;
            this.mantoAdsLoadingWindow = new MantoAdsLoadingWindow();

            SingletonData<PopupManager>.Instance.ShowWindow(mantoAdsLoadingWindow);
            Vector2 pos = this.TransformPoint(new Vector2(loadingBg.position.x, loadingBg.position.y), GRoot.inst);
            mantoAdsLoadingWindow.position = pos;
        }

        private void removeAdsLoadingWindow()
        {
            if (mantoAdsLoadingWindow == null) return;

            mantoAdsLoadingWindow.CloseBtnEvent();
            mantoAdsLoadingWindow = null;
        }

        //登录成功奖励
        private void runLoginRewardAction()
        {
            Vector2 pos = new Vector2(fbShareButton.x + fbShareButton.actualWidth / 2, fbShareButton.y + fbShareButton.actualHeight / 2);
            Vector2 pos2 = this.TransformPoint(pos, GRoot.inst);
            LoginRewardNodeWindow loginRewardWindow = new LoginRewardNodeWindow(pos2);
            SingletonData<PopupManager>.Instance.ShowWindow(loginRewardWindow);
        }

        #region 更新
        private void update(object param)
        {
            if (this.displayObject == null || this.displayObject.isDisposed) return;

            if (reduceTimeStatus == ReduceTimeStatus.Loading)
            {
                _currentDelay += Time.deltaTime;
                if (_currentDelay > _delay)
                {
                    reduceTimeStatus = ReduceTimeStatus.Pause;
                }
            }

            if (reduceTimeStatus == ReduceTimeStatus.ReduceTime)
            {
                _currentDelay += Time.deltaTime;

                if (_currentDelay > _delay)
                {
                    reduceTimeStatus = ReduceTimeStatus.Over;
                }
            }
            else if (reduceTimeStatus == ReduceTimeStatus.Over)
            {
                reduceTimeStatus = ReduceTimeStatus.None;
            }
        }

        public void playVipReduceTimeAni()
        {
            if (_mantoData == null || _mantoData.Status != MantoStatus.Unlocking) return;

            VipScoreData vipScoreData = DataHandler<VipDataHandler>.Instance.GetVipScoreData();

            bool privilege = vipScoreData.getPrivilege(VipScoreData.VipPrivilegeType.AdsSkipAdsLimit);
            if (!privilege)
            {
                return;
            }

            int minusGoldPercentage = _mantoData.config.MinusGoldPercentage;
            float val = minusGoldPercentage / 100.0f;
            int oldSaveTime = _mantoData.unlockCostTime;

            int viewAdLimit =  _mantoData.config.ViewAdLimit;
            float oldSaveTimef = ObjectConvert.toFloat(oldSaveTime);
            if (viewAdLimit != 0)
            {
                for (int i = 0; i<viewAdLimit;i++ )
                {
                    oldSaveTimef = oldSaveTimef * val;
                }
            }

            ReduceTimeLabel.text = "-" + _dateTimeFormatter.GetFormatString(ObjectConvert.toInt(oldSaveTime - oldSaveTimef));
            _whiteStripesStartWidth = _progressBar.width;
            reduceTimeStatus = ReduceTimeStatus.ReduceTime;

        }
        #endregion

        public static MantoUnlockingNode CreateInstance()
        {
            return (MantoUnlockingNode)UIPackage.CreateObject("EducationUI", "MantoUnlockingNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            button = GetControllerAt(0);
            status = GetControllerAt(1);
            timeProgressBar = (GProgressBar)GetChildAt(0);
            rightPos = (GGraph)GetChildAt(1);
            middlePos = (GGraph)GetChildAt(2);
            leftPos = (GGraph)GetChildAt(3);
            dollarButton = (GemUnlockButton)GetChildAt(4);
            fbShareButton = (UnLockingToolsButton)GetChildAt(5);
            fbLikeButton = (UnLockingToolsButton)GetChildAt(6);
            insButton = (UnLockingToolsButton)GetChildAt(7);
            adsButton = (UnLockingToolsButton)GetChildAt(8);
            loadingBg = (GImage)GetChildAt(9);
            ReduceTimeLabel = (GTextField)GetChildAt(10);
            ReduceTimeAnimation = GetTransitionAt(0);
        }
    }
}
