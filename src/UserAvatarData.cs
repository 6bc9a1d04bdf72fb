using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One avatar picture load, of a player (user id and avatar id) or of a platform account
/// (platform key and id), from its address: a local file ("file://…") or the avatar server.
/// DoLoadAvatarTexture reads it through CacheManager and hands the callback a dictionary with
/// "texture" (null when nothing could be read) and the ids it was asked for; with saveFile a
/// picture read is also written to the local avatar file. AutoDelete drops the load from the
/// handler once its callback ran; RemoveAvatarTexture cancels a callback not yet made.
/// </summary>
public class UserAvatarData
{
	private string _userId;
	private string _avatarId;
	private string _platformKey;
	private string _platformId;
	private string _url;
	private bool _saveFile;
	private bool _isPlatform;
	private Action<Dictionary<string, object>> _callback;

	/// <summary>
	/// The ids the picture belongs to, joined (user id and avatar id, or platform key and id).
	/// </summary>
	public string Token { get; private set; }

	public bool AutoDelete { get; set; }

	public Texture2D Texture { get; private set; }

	public void AddUserAvatarTexture(string userId, string avatarId, string url, bool saveCache, bool saveFile)
	{
		_isPlatform = false;
		_userId = userId;
		_avatarId = avatarId;
		_url = url;
		_saveFile = saveFile;
		Token = string.Format("{0}{1}", userId, avatarId);
	}

	public void AddPlatformAvatarTexture(string platformKey, string platformId, string url, bool saveCache, bool saveFile)
	{
		_isPlatform = true;
		_platformKey = platformKey;
		_platformId = platformId;
		_url = url;
		_saveFile = saveFile;
		Token = string.Format("{0}{1}", platformKey, platformId);
	}

	public void DoLoadAvatarTexture(Action<Dictionary<string, object>> callback)
	{
		_callback = callback;
		Texture = null;
		if (!string.IsNullOrEmpty(_url))
		{
			// CacheManager keeps every picture it read, so saveCache asks for nothing more.
			GameCache.AvatarTextureCacheObject cacheObject = CacheManager.AddAvatarTexture(_url);
			Texture = cacheObject.Texture;
		}
		if (Texture != null && _saveFile && !_url.StartsWith("file://"))
		{
			string path = _isPlatform
				? GlobalController.Instance.GetPlatformAvatarPath(_platformKey, _platformId)
				: GlobalController.Instance.GetUserAvatarPath(_userId);
			GlobalController.Instance.SaveAvatarImagePath(Texture.EncodeToPNG(), path);
		}

		Dictionary<string, object> results = new Dictionary<string, object>();
		results["texture"] = Texture;
		results["url"] = _url;
		if (_isPlatform)
		{
			results["platformKey"] = _platformKey;
			results["platformId"] = _platformId;
		}
		else
		{
			results["userId"] = ObjectConvert.toInt(_userId, 0);
			results["avatarId"] = _avatarId;
		}

		Action<Dictionary<string, object>> call = _callback;
		_callback = null;
		if (call != null)
		{
			call(results);
		}
		if (AutoDelete)
		{
			ConfigHandler<UserAvatarDataHander>.Instance.RemoveAvatarTextureCallBack(this);
		}
	}

	public void RemoveAvatarTexture()
	{
		_callback = null;
		Texture = null;
	}
}
