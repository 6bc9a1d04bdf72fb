/// <summary>
/// The steps UserAvatarDataHander walks to bring the player's platform picture onto the game's
/// avatar: check the platform picture, download it, check and upload it, switch the avatar to it,
/// then load it (with retries) and finish.
/// </summary>
public enum UpdateUserAvatarStep
{
	None,
	CheckPlatformUserPictureStep,
	DoPlatformDownUserPictureStep,
	CheckUserPictureUploadStep,
	DoUserPictureUploadStep,
	CheckCanUpdateAvatarStep,
	DoUpdateAvatarStep,
	LoadUserPictureStep,
	RetryLoadUserPictureStep,
	RetryConfigurationURLStep,
	HanderCompleteStep,
}
