/*
 * Shows one foreman in a battle-prepare selection cell. reload stores the data and passes it to
 * the avatar component inside the hero icon child; controller 0 and the icon children are bound by
 * index in ConstructFromXML.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;
using Spine;

namespace EducationUI
{
    public class BattlePrepareCowboyCellNode : GComponent
    {
        public ForemanData foremanData;
        public Controller selectStatus;
        public BattlePrepareHeroCellHeroIconNode cowboyIcon;
        public GImage selectIcon;

        public const string URL = "ui://i5c3g3lsb4sxtadiqi";

        public BattlePrepareCowboyCellNode()
        {
        }

        public void reload(ForemanData foremanData)
        {
            this.foremanData = foremanData;

            // The icon's inner node must be a ForemanAvatarNode; otherwise the as-cast gives null
            // and the next call throws a NullReferenceException.
            CommonUI.ForemanAvatarNode cowboy = this.cowboyIcon.iconNode as CommonUI.ForemanAvatarNode;
            cowboy.reload(foremanData);

        }


        public static BattlePrepareCowboyCellNode CreateInstance()
        {
            return (BattlePrepareCowboyCellNode)UIPackage.CreateObject("EducationUI", "BattlePrepareCowboyCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {

            base.ConstructFromXML(xml);

            this.selectStatus = this.GetControllerAt(0);
            this.cowboyIcon = (BattlePrepareHeroCellHeroIconNode)this.GetChildAt(1);
            this.selectIcon = (GImage)this.GetChildAt(3);
        }
    }
}
