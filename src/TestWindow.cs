/*
 * Test window that loads the "TestUI" package and shows its TestNode through the GotoBattleWindow
 * base; besides that it only releases the package on dispose.
 */
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;
using TestUI;

public class TestWindow : GotoBattleWindow<TestNode>
{
	private BaseUISource _uiSource;

	public TestWindow()
	{
		_uiSource = new BaseUISource(true, "TestUI");
		AddUISource(_uiSource);
		PackageName = "TestUI";
		ResourceName = "TestNode";
	}

	public override void Dispose()
	{
		_uiSource.RemovePackage();

		base.Dispose();

	}

	protected override void OnInit()
	{
		base.OnInit();

	}
}
