/// <summary>
/// The design resolution the UI is laid out for (portrait 750 x 1334), the insets kept free on
/// notched phones, and the sorting order of the guide layer, just below the locus animation
/// layer (100000) and the network loading layer (100001).
/// </summary>
public static class ScreenParams
{
    public const float Width = 750f;
    public const float Height = 1334f;

    public const float IphoneXTopHeight = 88f;
    public const float IphoneXBottomHeight = 68f;

    public const int GuideLayerSortingOrder = 99999;
}
