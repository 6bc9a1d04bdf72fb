/// <summary>
/// Called when the open-package window shows; the grade reached, or -1.
/// </summary>
public delegate void OpenPackageOnShowDelegate(int grade);
