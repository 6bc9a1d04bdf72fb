/*
 * Loads a protobuf avatar config into sorted head, avatar-frame and national-flag lists with
 * lookups by id, and keeps track of every UserAvatarData it creates so their textures can be
 * released later. It also runs a timer-driven state machine that makes the avatar of a user with a
 * bound platform account match their social picture. Setting UpdateUserAvatar to true registers a
 * repeating timer on UpdateUserAvatarStatus, which evaluates the Check steps, while assigning Step
 * runs the action of each Do or Load step. Do steps start requests whose results come back through
 * PlatformGetUserPicture, WebUploadAvatarComplete and WebUpdateAvatarComplete, which either
 * advance the steps through CheckComplete or stop the sync. Any failure, and the final step, set
 * UpdateUserAvatar to false, which removes the timer and resets Step to None.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FairyGUI;

public class UserAvatarDataHander : ConfigHandler<UserAvatarDataHander>
{
    /// <summary>
    /// Avatar id that stands for the user's own uploaded picture rather than a configured head; the
    /// loaders branch on it and the sync sets the server avatar to it.
    /// </summary>
    public const string PlatformAvatarId = "0";

    public UserAvatarDataHander()
	{
	}

    /// <summary>
    /// Upper bound on picture-load attempts in the Load and RetryLoad steps, compared against
    /// _currentCount after each failed load.
    /// </summary>
    private int _retryCount = 3;
    private bool _updateUserAvatar;
    /// <summary>
    /// The equality guard keeps a repeated true assignment from registering the timer a second time
    /// or restarting the steps.
    /// </summary>
    public bool UpdateUserAvatar
    {
        get
        {
            return _updateUserAvatar;
        }
        set
        {
            if (_updateUserAvatar == value)
                return;

            _updateUserAvatar = value;
            if (_updateUserAvatar)
            {
                TimerManager timerManager = SingletonData<TimerManager>.Instance;

                // The timer keeps re-running UpdateUserAvatarStatus so Check steps are
                // re-evaluated; the direct call below runs the first check without waiting for a
                // tick.
                timerManager.Add(1, -1, UpdateUserAvatarStatus);
                Step = UpdateUserAvatarStep.CheckPlatformUserPictureStep;
                UpdateUserAvatarStatus();
            }
            else
            {
                // The timer is removed first so no tick runs while the step is being reset; None
                // has no action in the Step setter.
                RemoveTimer();
                Step = UpdateUserAvatarStep.None;
            }
        }
    }

    private UpdateUserAvatarStep _step;
    /// <summary>
    /// Assigning a new value runs that step's action immediately, and reassigning the current value
    /// is ignored, so an action runs only on entry to its step. Check steps have no action here and
    /// wait for the next UpdateUserAvatarStatus call.
    /// </summary>
    private UpdateUserAvatarStep Step
    {
        get
        {
            return _step;
        }
        set
        {
            if (_step == value)
                return;

            _step = value;

            GameUserData cacheData = DataHandler<UserDataHandler>.Instance.GetCacheData();
            if (_step == UpdateUserAvatarStep.DoPlatformDownUserPictureStep)
            {
                // Only Facebook pictures can be fetched, so any other platform key ends the sync;
                // the result arrives through PlatformGetUserPicture.
                if (cacheData.platformKey == "facebookId")
                {
                    DataHandler<FacebookManager>.Instance.GetUserPicture(cacheData.platformKey, cacheData.platformId);
                }
                else
                {
                    UpdateUserAvatar = false;
                }
            }
            else if (_step == UpdateUserAvatarStep.DoUserPictureUploadStep)
            {
                string platformAvatarPath = GlobalController.Instance.GetPlatformAvatarPath(cacheData.platformKey, cacheData.platformId);
                string url = string.Format("file://{0}", platformAvatarPath);
                Common.Log("UpdateUserAvatarStatus DoUserPictureUploadStep 社交头像路径 " + url);

                GameCache.AvatarTextureCacheObject cacheObject = CacheManager.AddAvatarTexture(url);
                if (cacheObject == null)
                {
                    Common.Log("UpdateUserAvatarStatus 没有缓存");
                    UpdateUserAvatar = false;
                    return;
                }
                // The picture is sent as base64 text of its PNG encoding; the outcome is reported
                // through WebUploadAvatarComplete.
                byte[] bytes = cacheObject.Texture.EncodeToPNG();
                string baseString = System.Convert.ToBase64String(bytes);
                Common.Log("UpdateUserAvatarStatus 重新更新到服务器");

                DataHandler<UserDataHandler>.Instance.WebUploadAvatar(baseString);
            }
            else if (_step == UpdateUserAvatarStep.DoUpdateAvatarStep)
            {
                // Sets the server avatar to PlatformAvatarId converted to an int;
                // WebUpdateAvatarComplete reports the outcome.
                DataHandler<UserDataHandler>.Instance.WebUpdateAvatar(ObjectConvert.toInt(UserAvatarDataHander.PlatformAvatarId));
            }
            else if (_step == UpdateUserAvatarStep.LoadUserPictureStep || _step == UpdateUserAvatarStep.RetryLoadUserPictureStep)
            {
                // Counts load attempts across both load steps; the callback compares it with
                // _retryCount.
                _currentCount += 1;
                Common.Log("UpdateUserAvatarStatus 重新加载头像");
                int userId = DataHandler<UserDataHandler>.Instance.GameUserData.userId;
                string avatar = DataHandler<UserDataHandler>.Instance.GameUserData.avatar;
                // LoadUserAvatarTexture reads the user's local picture file if it exists and
                // otherwise pulls it from the server.
                UserAvatarData data = LoadUserAvatarTexture(ObjectConvert.toString(userId), avatar);
                data.AutoDelete = true;
                data.DoLoadAvatarTexture((Dictionary<string, object> results)=> {
                   
                    Texture2D texture = DictionaryConvert.objectValue<string, object>(results, "texture", null) as Texture2D;
                    if (texture != null)
                    {
                        Step = UpdateUserAvatarStep.HanderCompleteStep;
                    }
                    else
                    {
                        // Example: the first load fails with _currentCount 1, which is below 3, so
                        // the step moves to RetryLoadUserPictureStep and loads again with count 2;
                        // if that fails, 2 is still below 3 but the step is no longer
                        // LoadUserPictureStep, so Step becomes RetryConfigurationURLStep. Once the
                        // count reaches 3, a failure ends at HanderCompleteStep just like a
                        // success.
                        if (_currentCount < _retryCount)
                        {
                            Step = (_step == UpdateUserAvatarStep.LoadUserPictureStep) ? UpdateUserAvatarStep.RetryLoadUserPictureStep : UpdateUserAvatarStep.RetryConfigurationURLStep;
                        }
                        else
                        {
                            Step = UpdateUserAvatarStep.HanderCompleteStep;
                        }
                    }
                });
            }
            else if (_step == UpdateUserAvatarStep.HanderCompleteStep)
            {
                // The final step only switches the sync off, which removes the timer and resets
                // Step.
                UpdateUserAvatar = false;
            }
        }
    }

    /// <summary>
    /// Unregisters UpdateUserAvatarStatus from the shared TimerManager so the timer no longer holds
    /// this callback.
    /// </summary>
    ~UserAvatarDataHander()
    {
        RemoveTimer();
    }

    protected override void OnInit()
    {
        // The config is read as protobuf bytes from this relative path and parsed in OnLoadConfig.
        isProtobuf = true;
        _configRelativeURL = "userHead.bytes";
        UpdateUserAvatar = false;
        Step = UpdateUserAvatarStep.None;

        // The lists are created once here and refilled in place by OnLoadConfig, so a reference
        // handed out by a getter stays the live list across reloads.
        _userAvatarDatas = new List<UserAvatarData>();

        _headList = new List<UserAvatarUnitConfig>();
        _avatarFrameList = new List<UserAvatarUnitConfig>();
        _nationalFlagList = new List<UserAvatarNationalFlagConfig>();
    }


    private UserAvatarConfigRoot _configRoot;
    private List<UserAvatarUnitConfig> _headList;
    private List<UserAvatarUnitConfig> _avatarFrameList;
    private List<UserAvatarNationalFlagConfig> _nationalFlagList;


    /// <summary>
    /// Heads and frames sort by ascending Order, and flags sort descending because their comparison
    /// is negated; for example, Orders 3, 1, 2 give heads 1, 2, 3 and flags 3, 2, 1.
    /// </summary>
    static Comparison<UserAvatarUnitConfig> CompareOrder = (x, y) => x.Order.CompareTo(y.Order);
    static Comparison<UserAvatarNationalFlagConfig> CompareFlagOrder = (x, y) => x.Order.CompareTo(y.Order) * (-1);
    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        // Clearing before adding makes a reload replace the entries instead of appending to them.
        // List.Sort is not stable, so entries with equal Order can end up in any relative order.
        _configRoot = UserAvatarConfigRoot.Parser.ParseFrom(textAsset.bytes);
        _headList.Clear();
        _avatarFrameList.Clear();
        _nationalFlagList.Clear();
        _headList.AddRange(_configRoot.HeadList);
        _avatarFrameList.AddRange(_configRoot.AvatarFrameList);
        _nationalFlagList.AddRange(_configRoot.NationalFlag);

        _headList.Sort(CompareOrder);
        _avatarFrameList.Sort(CompareOrder);
        _nationalFlagList.Sort(CompareFlagOrder);
    }


    /// <summary>
    /// Ignored unless the sync is waiting in DoPlatformDownUserPictureStep, so late or unrelated
    /// download results do not move the steps; a failed download stops the sync.
    /// </summary>
    public void PlatformGetUserPicture(bool isComplete)
    {
        if (_step == UpdateUserAvatarStep.DoPlatformDownUserPictureStep)
        {
            if (isComplete)
            {
                CheckComplete();
            }
            else
            {
                UpdateUserAvatar = false;
            }
        }
    }


    /// <summary>
    /// Acts only while in DoUserPictureUploadStep; success advances through CheckComplete and
    /// failure stops the sync.
    /// </summary>
    public void WebUploadAvatarComplete(bool isComplete)
    {
        if (_step == UpdateUserAvatarStep.DoUserPictureUploadStep)
        {
            if (isComplete)
            {
                CheckComplete();
            }
            else
            {
                UpdateUserAvatar = false;
            }
        }
    }

    /// <summary>
    /// Acts only while in DoUpdateAvatarStep; in the failure branch isComplete is false, so the
    /// assignment switches the sync off.
    /// </summary>
    public void WebUpdateAvatarComplete(bool isComplete)
    {
        if (_step == UpdateUserAvatarStep.DoUpdateAvatarStep)
        {
            if (isComplete)
            {
                CheckComplete();
            }
            else
            {
                UpdateUserAvatar = isComplete;
            }
        }
    }

    /// <summary>
    /// Moves from a finished Do step to its follow-up: download goes to the upload check, upload
    /// goes to the avatar-id check, and the avatar update goes to loading the picture. It does
    /// nothing while the sync is off.
    /// </summary>
    public void CheckComplete()
    {
        if (!UpdateUserAvatar)
            return;

        if (_step == UpdateUserAvatarStep.DoPlatformDownUserPictureStep)
        {
            Step = UpdateUserAvatarStep.CheckUserPictureUploadStep;
        }
        else if (_step == UpdateUserAvatarStep.DoUserPictureUploadStep)
        {
            Step = UpdateUserAvatarStep.CheckCanUpdateAvatarStep;
        }
        else if (_step == UpdateUserAvatarStep.DoUpdateAvatarStep)
        {
            Step = UpdateUserAvatarStep.LoadUserPictureStep;
        }
    }

    /// <summary>
    /// Holds each UserAvatarData made by AddUserAvatarTexture or AddPlatformAvatarTexture until
    /// CleanCacheData or a Remove call releases its texture.
    /// </summary>
    private List<UserAvatarData> _userAvatarDatas;

    /// <summary>
    /// Releases the texture of every tracked entry, then empties the tracking list.
    /// </summary>
    public void CleanCacheData()
    {
        foreach (UserAvatarData data in _userAvatarDatas)
        {
            data.RemoveAvatarTexture();
        }
        _userAvatarDatas.Clear();
    }

    private int _currentCount;

    /// <summary>
    /// The timer is removed by the same UpdateUserAvatarStatus callback that the UpdateUserAvatar
    /// setter registers.
    /// </summary>
    private void RemoveTimer()
    {
        TimerManager timerManager = SingletonData<TimerManager>.Instance;

        timerManager.Remove(UpdateUserAvatarStatus);
    }

    /// <summary>
    /// 更新用户头像的处理
    /// </summary>
    private void UpdateUserAvatarStatus(object param=null)
    {
        // On every tick the sync stops if the user has no id (0) or no bound platform account, so
        // losing the binding partway through also ends it. In Do and Load steps no branch matches,
        // and the tick only runs these guards and logs.
        if (!UpdateUserAvatar)
            return;

        GameUserData cacheData = DataHandler<UserDataHandler>.Instance.GetCacheData();
        // 没有用户id
        if (cacheData.userId == 0) {
            Common.Log("UpdateUserAvatarStatus 没有用户id");
            UpdateUserAvatar = false;
            return;
        }

        // 没有绑定第三方账号
        if (!cacheData.LoginedBindPlatform)
        {
            Common.Log("UpdateUserAvatarStatus 没有绑定");
            UpdateUserAvatar = false;
            return;
        }

        Common.Log("UpdateUserAvatarStatus this.Step " + Step);
        if (Step == UpdateUserAvatarStep.CheckPlatformUserPictureStep)
        {
            // 获取第三方的头像 不需要回调
            string platformAvatarPath = GlobalController.Instance.GetPlatformAvatarPath(cacheData.platformKey, cacheData.platformId);
            Common.Log("UpdateUserAvatarStatus 社交头像路径 " + platformAvatarPath);

            // A null texture means the platform picture is not cached yet, so it is downloaded
            // first; otherwise the sync goes straight to the upload check.
            GameCache.AvatarTextureCacheObject cacheObject = CacheManager.AddAvatarTexture(platformAvatarPath);
            if (cacheObject.Texture == null)
            {
                Common.Log("UpdateUserAvatarStatus 第三方没加载缓存， 正在加载第三方缓存");
                Step = UpdateUserAvatarStep.DoPlatformDownUserPictureStep;
            }
            else
            {
                Step = UpdateUserAvatarStep.CheckUserPictureUploadStep;
            }
        }
        else if (Step == UpdateUserAvatarStep.CheckUserPictureUploadStep)
        {
            // 如果 第三方的头像URL \ 上次下载头像URL 不同 需要上传
            bool isNeedUpload = false;

            // 检测自己的账号
            if (cacheData.platformKey == "facebookId")
            {
                // An upload is needed if Facebook reports one, or otherwise if the user's avatar
                // file is missing locally; other platform keys rely only on the local-file check.
                isNeedUpload = DataHandler<FacebookManager>.Instance.IsNeedUploadUserPicture();
            }

            if (!isNeedUpload)
            {
                bool flag = GlobalController.Instance.CheckUserAvatarExists(ObjectConvert.toString(cacheData.userId));
                if (!flag)
                {
                    isNeedUpload = true;
                    Common.Log("UpdateUserAvatarStatus 本地头像不存在");
                }
            }

            if (isNeedUpload)
            {
                Common.Log("UpdateUserAvatarStatus 上传头像");
                Step = UpdateUserAvatarStep.DoUserPictureUploadStep;
            }
            else
            {
                Step = UpdateUserAvatarStep.CheckCanUpdateAvatarStep;
            }
        }
        else if (Step == UpdateUserAvatarStep.CheckCanUpdateAvatarStep)
        {
            // 判断用户的头像是不是下载需要的头像
            string avatarID = DataHandler<UserDataHandler>.Instance.GameUserData.avatar;
            Common.Log("UpdateUserAvatarStatus 当前头像是 " + avatarID);
            // Example: avatar "12" leads to DoUpdateAvatarStep, which switches the server avatar
            // to the platform one, while "0" skips straight to LoadUserPictureStep.
            if (avatarID != UserAvatarDataHander.PlatformAvatarId)
            {
                Common.Log("UpdateUserAvatarStatus 头像修改为第三方头像");
                Step = UpdateUserAvatarStep.DoUpdateAvatarStep;
            }
            else
            {
                Step = UpdateUserAvatarStep.LoadUserPictureStep;
            }
        }
    }

    /// <summary>
    /// 获取用户头像列表
    /// </summary>
    public List<UserAvatarUnitConfig> GetHeadList()
    {
        // The getters return the internal sorted lists themselves, so changes made by a caller
        // alter this handler's data.
        return _headList;
    }

    public List<UserAvatarUnitConfig> GetAvatarFrameList()
    {
        return _avatarFrameList;
    }

    public List<UserAvatarNationalFlagConfig> GetNationalFlagList()
    {
        return _nationalFlagList;
    }

    public UserAvatarNationalFlagConfig GetNationalFlagListData(string id)
    {
        // The string id is converted with ObjectConvert.toInt and compared to each config Id; Find
        // returns null when nothing matches.
        return _nationalFlagList.Find(x => x.Id == ObjectConvert.toInt(id));
    }

    public UserAvatarUnitConfig GetAvatarFrameListData(string id)
    {
        return _avatarFrameList.Find(x => x.Id == ObjectConvert.toInt(id));
    }

    public UserAvatarUnitConfig GetHeadListData(string id)
    {
        return _headList.Find(x => x.Id == ObjectConvert.toInt(id));
    }

    /// <summary>
    /// 处理UI加载头像闪烁的问题
    /// </summary>
    public UserAvatarData LoadUserAvatarTexture(GLoader icon, string userId, string avatarId)
    {
        // For PlatformAvatarId, loads the user's picture and returns the tracked data. Any other
        // id sets the icon URL directly to the configured head's full path and returns null, and
        // an id missing from the head list leaves the icon unchanged.
        if (avatarId == UserAvatarDataHander.PlatformAvatarId)
        {
            return LoadUserAvatarTexture(userId, avatarId);
        }
        else
        {
            UserAvatarUnitConfig data = GetHeadListData(avatarId);
            if (data != null)
            {
                icon.url = SingletonData<FileUtils>.Instance.GetFullPath(data.Url);
            }
        }
        return null;
    }

    public UserAvatarData LoadUserAvatarTexture(string userId, string avatarId)
    {
        string fileName = GlobalController.Instance.GetUserAvatarPath(userId);
        string url = string.Empty;
        if (!System.IO.File.Exists(fileName))
        {
            // 加载网络图片
            url = GlobalController.Instance.GetUserAvatarServerPath(userId);
            Common.Log("本地没有图片 网上拉取 url " + url);
            return AddUserAvatarTexture(userId, avatarId, url, true, true);
        }
        else
        {
            Common.Log("本地有图片 读取本地图片");
            // 加载本地路径  Android和IOS 部分
            url = string.Format("file://{0}", fileName);
            return AddUserAvatarTexture(userId, avatarId, url, true);
        }
    }

    public UserAvatarData LoadPlatformAvatarTexture(string platformKey, string platformId, string url)
    {
        // Always asks for the platform picture to be kept in the cache and saved to file.
        return AddPlatformAvatarTexture(platformKey, platformId, url, true, true);
    }

    public UserAvatarData LoadPlatformAvatarTexture(string platformKey, string platformId)
    {
        string fileName = GlobalController.Instance.GetPlatformAvatarPath(platformKey, platformId);
        return LoadPlatformAvatarTexture(platformKey, platformId, fileName);
    }

    public UserAvatarData AddUserAvatarTexture(string userId, string avatarId, string url, bool saveCache = false, bool saveFile = false)
    {
        // The new entry is tracked before being returned, so the caller's instance can later be
        // released by a Remove call or CleanCacheData.
        UserAvatarData userAvatarData = new UserAvatarData();
        userAvatarData.AddUserAvatarTexture(userId, avatarId, url, saveCache, saveFile);
        _userAvatarDatas.Add(userAvatarData);
        return userAvatarData;
    }

    public UserAvatarData AddPlatformAvatarTexture(string platformKey, string platformId, string url, bool saveCache = false, bool saveFile = false)
    {
        UserAvatarData userAvatarData = new UserAvatarData();
        userAvatarData.AddPlatformAvatarTexture(platformKey, platformId, url, saveCache, saveFile);
        _userAvatarDatas.Add(userAvatarData);
        return userAvatarData;
    }

    public void RemoveUserAvatarTexture(string userId, string avatarId)
    {
        // The token joins the two ids as text, so "123" and "0" give "1230"; every tracked entry
        // with that token is released. Removing entries inside the loop works because FindAll
        // returns a separate list.
        string token = string.Format("{0}{1}", userId, avatarId);

        List<UserAvatarData> datas = _userAvatarDatas.FindAll(x => x.Token == token);

        if (datas != null)
        {
            foreach (UserAvatarData data in datas)
            {
                RemoveAvatarTextureCallBack(data);
            }
        }
    }

    public void RemovePlatformAvatarTexture(string platformKey, string platformId)
    {
        // Same token matching as RemoveUserAvatarTexture, built from the platform key and platform
        // id.
        string token = string.Format("{0}{1}", platformKey, platformId);

        List<UserAvatarData> datas = _userAvatarDatas.FindAll(x => x.Token == token);

        if (datas != null)
        {
            foreach (UserAvatarData data in datas)
            {
                RemoveAvatarTextureCallBack(data);
            }
        }
    }

    public void RemoveAvatarTextureCallBack(UserAvatarData data)
    {
        // Releases the texture before dropping the entry from tracking.
        data.RemoveAvatarTexture();
        _userAvatarDatas.Remove(data);
    }
}
