/*
 * Preview popup for one decoration. It shows the decoration's name and either its Spine effect
 * (when the config has HasEft) or its static background image. Beside it plays a miner and a
 * foreman animation chosen from the player's foremen. The decoration id is stored in the
 * constructor and used only in OnInit.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using Spine.Unity;
using GameLib;

/// <summary>
/// 装饰物预览弹窗
/// </summary>
public class PreviewDecorationWindow : PopupWindow<CommonUI.PreviewDecorationNode>
{
    BaseUISource _uiSource;
    SkeletonAnimation _decorationSa;
    SkeletonAnimation _minerSa;
    SkeletonAnimation _foremanSa;
    int _decorationId;

    public PreviewDecorationWindow(int decorationId) : base()
    {
        _decorationId = decorationId;
        _uiSource = new BaseUISource(true, new string[] { "CommonUI" });
        AddUISource (_uiSource);
        PackageName = "CommonUI";
        ResourceName = "PreviewDecorationNode";
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage ();
        base.Dispose ();
    }

    protected override void OnInit()
    {
        base.OnInit();

        DecorationConfig decorationData = DataHandler<DecorationDataHandler>.Instance.GetConfigData (_decorationId);

        _mainNode.background.title = decorationData.Name;
        //播放特效
        if (decorationData.HasEft)
        {
            // The effect model name is built from the decoration id, for example id 12 gives
            // "eft_dec_12", and "dec1" loops on track 0.
            string decorationModel = string.Format("eft_dec_{0}", decorationData.Id);
            _decorationSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(decorationModel, 1.92f, _mainNode.decorationAniGraph);
            _decorationSa.setAnimationForTrack(0, "dec1", true);
        }
        else
        {
            _mainNode.icon = decorationData.BackGroundUrl;
        }
        // 最高的监工
        List<ForemanData> foremanList = DataHandler<ForemanDataHandler>.Instance.GetForemanList();
        ForemanData showForeman = new ForemanData();
        int maxGrade = 0;
        int MaxLevel = 1;
        // The highest DefaultGrade wins, and ties go to the higher Level, with the first seen kept
        // when both are equal. For example, (grade 3, level 5), (4, 2), (4, 7) picks (4, 7). With
        // an empty list, or no grade above 0, maxGrade stays 0 and showForeman is the fresh
        // ForemanData.
        foreach (ForemanData foremanData in foremanList)
        {
            if (foremanData.Config.DefaultGrade > maxGrade)
            {
                maxGrade = foremanData.Config.DefaultGrade;
                MaxLevel = foremanData.Level;
                showForeman = foremanData;
            }
            else if (foremanData.Config.DefaultGrade == maxGrade && foremanData.Level > MaxLevel)
            {
                MaxLevel = foremanData.Level;

                showForeman = foremanData;
            }
        }

        //播放监工
        string minerModel = string.Format("Miner{0}", maxGrade);
        _minerSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(minerModel, 2f, _mainNode.minerGraph);
        _minerSa.setAnimationForTrack(0, "hold1", true);

        string foremanModel = string.Format("Foreman{0}", showForeman.ConfigId);
        _foremanSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(foremanModel, 2f, _mainNode.foremanGraph);
        _foremanSa.setAnimationForTrack(0, "watch_hold1", true);
    }
}
