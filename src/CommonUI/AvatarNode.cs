/*
 * Shows a player's avatar picture with a VIP badge, and visits that player when clicked.
 * Construction from the package adds the click handler, and Dispose removes it and cancels any
 * pending avatar texture callback. Each Reload first cancels the previous request and shows a
 * default head image. It then asks the avatar data handler for the user's texture. The
 * asynchronous result is applied only if its user id matches the node's user, so a late reply for
 * another player is dropped.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace CommonUI
{
    public partial class AvatarNode : GButton
    {
        /// <summary>
        /// Set only by the PlayerData overload of Reload, and read by the click handler.
        /// </summary>
        private PlayerData _playerData;
        /// <summary>
        /// Handle for the pending or finished texture request. It is kept so its callback can be
        /// removed before a new request or on disposal.
        /// </summary>
        private UserAvatarData _userAvatarData;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose()
        {
            // Runs before the base class releases the component, so a texture reply cannot arrive
            // into a disposed loader.
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            onClick.Add(thisClickEvent);
        }

        private void OnDestroy()
        {
            onClick.Remove(thisClickEvent);
            ClearUserAvatarData();
        }

        private void ClearUserAvatarData()
        {
            if (_userAvatarData != null)
            {
                // Removing the callback stops the handler from invoking this node's closure later.
                ConfigHandler<UserAvatarDataHander>.Instance.RemoveAvatarTextureCallBack(_userAvatarData);
                _userAvatarData = null;
            }
        }

        public void Reload(PlayerData playerData, bool showVip = true)
        {
            _playerData = playerData;
            // Cancels the previous request before starting another, so two callbacks never compete
            // to set the texture.
            ClearUserAvatarData();

            // The head-list entry under key "1" supplies the placeholder image shown while the
            // real texture loads. If that entry is missing, the loader keeps its previous image.
            var unitConfig = ConfigHandler<UserAvatarDataHander>.Instance.GetHeadListData("1");
            if (unitConfig != null)
            {
                avatar.url = SingletonData<FileUtils>.Instance.GetFullPath(unitConfig.Url);
            }

            // A null player leaves the placeholder in place and skips both the badge update and
            // the texture load.
            if (ObjectConvert.isNull(_playerData))
                return;

            // The badge shows only when requested and the level is positive. For example, showVip
            // true with vipLevel 0 hides it, but reload still receives the level.
            vipNode.visible = showVip ? playerData.vipLevel > 0 : false;
            vipNode.reload(playerData.vipLevel);
            string avDataID = playerData.avatar;

            // For the local player whose game user data carries a platform id, the avatar id
            // passed on is "0" instead of playerData.avatar.
            if (playerData.isMySelf && DataHandler<UserDataHandler>.Instance.GameUserData.platformId!=null)
            {
              avDataID  = "0";
            }
            
            _userAvatarData = ConfigHandler<UserAvatarDataHander>.Instance.LoadUserAvatarTexture(avatar,
                ObjectConvert.toString(playerData.userId), avDataID);
          
            
            
            if (_userAvatarData != null)
            {
                // The callback receives a dictionary holding "userId" and "texture". A missing
                // userId reads as 0.
                _userAvatarData.DoLoadAvatarTexture((results) =>
                {
                    int uid = DictionaryConvert.intValue(results, "userId", 0);
                    // Compared with the node's player at callback time, not the player at request
                    // time. A reply for a player that a later Reload replaced is therefore
                    // ignored.
                    if (uid == this._playerData.userId)
                    {
                        Texture2D _tex = DictionaryConvert.objectValue(results, "texture", null) as Texture2D;
                        if (_tex != null)
                        {
                            // The rectangle spans the whole texture; for example, a 128×128
                            // texture gives (0, 0, 128, 128).
                            var tempRect = new Rect(0, 0, _tex.width, _tex.height);
                            this.avatar.texture = new NTexture(_tex, tempRect);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Takes raw values and does not touch _playerData, so clicks keep using whichever player
        /// the other overload last set.
        /// </summary>
        public void Reload(int userId, int vipLevel = 0, string avatar = null)
        {
            ClearUserAvatarData();
            var unitConfig = ConfigHandler<UserAvatarDataHander>.Instance.GetHeadListData("1");
            if (unitConfig != null)
            {
                this.avatar.url = SingletonData<FileUtils>.Instance.GetFullPath(unitConfig.Url);
            }
            // Any non-zero level shows the badge.
            vipNode.visible = vipLevel != 0;
            vipNode.reload(vipLevel);

            _userAvatarData = ConfigHandler<UserAvatarDataHander>.Instance.LoadUserAvatarTexture(this.avatar,
                ObjectConvert.toString(userId), avatar);
            if (_userAvatarData != null)
            {
                _userAvatarData.DoLoadAvatarTexture((results) =>
                {
                    int uid = DictionaryConvert.intValue(results, "userId", 0);
                    // Checked against the userId captured by this call.
                    if (uid == userId)
                    {
                        Texture2D _tex = DictionaryConvert.objectValue(results, "texture", null) as Texture2D;
                        if (_tex != null)
                        {
                            var tempRect = new Rect(0, 0, _tex.width, _tex.height);
                            this.avatar.texture = new NTexture(_tex, tempRect);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Does nothing when there is no player or the player is the local user. Otherwise it asks
        /// the user data handler to visit that user id.
        /// </summary>
        public void thisClickEvent()
        {
            if (ObjectConvert.isNull(_playerData) || _playerData.isMySelf)
                return;

            DataHandler<UserDataHandler>.Instance.WebVisit(_playerData.userId);
        }

        /// <summary>
        /// The cast succeeds only if CommonUIBinder.BindAll has registered this package item to
        /// AvatarNode before creation.
        /// </summary>
        public static AvatarNode CreateInstance()
        {
            return (AvatarNode)UIPackage.CreateObject("CommonUI", "AvatarNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are fetched by index, so each cast depends on the component's child order.
            background = (GImage)this.GetChildAt(0);
            avatar = (GLoader)this.GetChildAt(1);
            border = (GImage)this.GetChildAt(2);
            levelUpEffect = (GGraph)this.GetChildAt(3);
            vipNode = (VipIconNode)this.GetChildAt(4);
        }
    }
}
