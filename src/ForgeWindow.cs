/*
 * Equipment forge popup: the constructor stores the equipment data, OnInit passes it once to
 * ForgeNode.reload, and Dispose removes the EquipmentForgeUI package.
 */
using System;
using EquipmentForgeUI;
using FairyGUI;
using DG.Tweening;
using GameLib.NotificationCenter;
using UnityEngine;
using CommonUI;
using Object = System.Object;

public class ForgeWindow : PopupWindow<ForgeNode>
{
    BaseUISource _uiSource;
    IEquipmentData _equipmentInstanceData;

    public ForgeWindow(IEquipmentData data)
    {
        _uiSource = new BaseUISource(true, "EquipmentForgeUI");
        this.AddUISource(_uiSource);
        this.PackageName = "EquipmentForgeUI";
        this.ResourceName = "ForgeNode";
        _equipmentInstanceData = data;
    }

    protected override void OnInit()
    {
        base.OnInit();
        // The node receives the data only here, so later changes to the equipment need another
        // reload call.
        _mainNode.reload(_equipmentInstanceData);
    }

    public override void Dispose()
    {           
        _uiSource.RemovePackage();
        base.Dispose();
    }
}
