/*
 * Registers each CommonUI package item URL with the C# class that extends it. FairyGUI's
 * UIObjectFactory then builds those classes instead of plain GComponent, GButton or GLabel
 * objects. The CreateInstance casts and the child casts in each ConstructFromXML both depend on
 * this mapping. Each call maps one URL to one type, and the URL constants declared in CommonUI.cs
 * appear here with their classes.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class CommonUIBinder
    {
        /// <summary>
        /// Empty; all work is done by the static method.
        /// </summary>
        public CommonUIBinder()
        {
        }

        /// <summary>
        /// Must run before any of these components are created, whether directly through
        /// CreateInstance or as children of another package item. Otherwise the factory builds base
        /// FairyGUI objects, and the casts to these classes throw.
        /// </summary>
        public static void BindAll()
        {
            // Same key as EquipCellNode.URL.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbv7r2ztaaf", typeof(EquipCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbv7r2ztaah", typeof(PropCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbv7rw5tab0", typeof(AllianceAlertNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbv95gmtacw", typeof(AlertBackgroundNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbv9s95tado", typeof(CommonStarUpgradeNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbv9v2ctaea", typeof(PackageStarRangeNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbv9vuytafk", typeof(AlertBubbleAniNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbv9wf4tadd", typeof(BattlePrepareInfoNode));
            // Same key as CommonRewardCellNode.URL. The reward, info and battle reward nodes cast
            // a child to this type, so those casts need this entry.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbva5adtag7", typeof(CommonRewardCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvag92ta4v", typeof(AlertForemanEquipNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvag92ta4y", typeof(ForemanNotEquipNode));
            // The type AvatarNode casts its child at index 4 to.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvbfdstaci", typeof(VipIconNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvbziwta86", typeof(ShortResourceAlertNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvc19017", typeof(AlertConfirmNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvcp53c", typeof(BackButton));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvcp53i", typeof(ProgressBarRoundrect));
            // Same key as CommonNameNode.URL.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvcryjta90", typeof(CommonNameNode));
            // Child 1 of a reward cell is cast to this type.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvdacbtafx", typeof(SpeedUpPropsIconNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvdc5lta88", typeof(SpendConfirmNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvdcx51k", typeof(PopupTitle));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvdghgtae7", typeof(ObjectIconNode5));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvdqpma3g", typeof(BuyPropButton));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvdw85ta4u", typeof(CommonAlertNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbve3g1tae5", typeof(ObjectIconNode4));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvedbctabm", typeof(PreviewDecorationNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvehrqa3g", typeof(JumpPopupNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvemkztaej", typeof(SkillNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbveug4tag8", typeof(AlertReward2Node));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvf5gjta7p", typeof(ObjectNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvfbacta4f", typeof(AttributeNode));
            // Same key as ConfirmAniNode.URL.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvfgkbta8b", typeof(ConfirmAniNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvfxjxtaay", typeof(AllianceEmailNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvfypetafl", typeof(ProgressBar7));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvg3petaa6", typeof(BoostMultipleNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvg7oo0", typeof(AlertNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvg88otac9", typeof(ProductSmallInfoNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvgof3tab2", typeof(AllianceApplyNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvgqjrtaen", typeof(ProgressBar2));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvhgjetaed", typeof(ForemanAttributeNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvhi3ttabl", typeof(AttributePromoteNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvhipwtab3", typeof(ProductInfoNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvhnlktago", typeof(SkillDescNode));
            // Child 4 of a reward cell is cast to this type.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvhw8ktacu", typeof(CowboyPackGradeNode));
            // Same key as CommonRewardInfoNode.URL.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvi3xstae3", typeof(CommonRewardInfoNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvi3xstae4", typeof(StarUpgradeNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvi81sa43", typeof(NotificationNode));
            // CowboyInfoNode and ForemanEquipmentNode cast their weapon and armor children to this
            // type.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvi925ta55", typeof(EquipmentNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvi925ta56", typeof(HeroEquipmentButton));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvi925ta57", typeof(HeroWeaponIconNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvi925ta58", typeof(HeroArmorIconNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvimi0taar", typeof(MembersNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvimi0taas", typeof(AllianceCupNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvjbtj1m", typeof(PlayerInfoNode));
            // Same key as AvatarNode.URL.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvjbtj1o", typeof(AvatarNode));
            // Reward cells, CowboyInfoNode and ForemanEquipmentNode cast a child to this type.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvjbtj1r", typeof(ForemanAvatarNode));
            // Reward cells and EquipCellNode cast their star child to this type.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvjbtj1s", typeof(StarGradeNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvjshjtabt", typeof(DecorationBuffNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvkmqqta4p", typeof(AttributeAddLabelNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvkmqqta4q", typeof(AttributeCutDownLabelNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvksa9taba", typeof(RewardHoriNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvl8qitaeb", typeof(MiningSkillNode));
            // Same key as EquipmentLevelNode.URL. CommonInfoNode and EquipCellNode nest this type.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvl8x1tabw", typeof(EquipmentLevelNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvlbhttag6", typeof(CoboyPieceAlertBubbleAniNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvlc6oa48", typeof(ConfirmButton));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvld2cta5c", typeof(CommonMaskNode));
            // Same key as CommonBattleRewardNode.URL.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvlemhtadp", typeof(CommonBattleRewardNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvlkedta9g", typeof(AlertSellNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvlp6ut", typeof(RefreshTimeNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvm07utab7", typeof(ProgressBar3));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvm3bp1c", typeof(AlertCancelButton));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvm5umta7d", typeof(AlertContentNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvmb18ta7k", typeof(AlertRewardNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvmb18ta7m", typeof(AlertRewardCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvmgwbtad8", typeof(CowboyCombatNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvmm00taai", typeof(HikeUpTextAniNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvmo5gtaar", typeof(MatesAvatarInfoNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvn4uqtae9", typeof(ObjectIconNode6));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvna1htadb", typeof(TierNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvoe8gtafh", typeof(AlertBubbleNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvop6wtadc", typeof(MaterialNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvozf7taf9", typeof(PackageStarRangeNode2));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvp4w4ta9q", typeof(BuyWeaponButton));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvpb3ktadg", typeof(ObjectIconNode2));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvpb3ktadh", typeof(ObjectIconNode3));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvpfu211", typeof(AlertConfirmButton));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvpfu212", typeof(AlertSurePopupNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvpfu6ta7q", typeof(IncomeCountNode));
            // Same key as EffectPoolNode.URL.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvpfu6ta7r", typeof(EffectPoolNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvpg4ha3m", typeof(SayPopupsNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvpkh0tacp", typeof(CowboyPieceNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvpkh0tacq", typeof(CowboyPiecePackCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvps3dtacc", typeof(ObjectIconNode));
            // Same key as CommonRewardNode.URL.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvqbwfta86", typeof(CommonRewardNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvqizntael", typeof(IdleGoldNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvqizntaem", typeof(IdleOreNode));
            // Same key as CommonInfoNode.URL.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvqklxtaef", typeof(CommonInfoNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvqklxtaeg", typeof(ResourceNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvqrrcta7n", typeof(LocusAnimationNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvqu6ita62", typeof(CupNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvrawytae5", typeof(RedStarNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvs21etaan", typeof(DecorationAttributeTab));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvs21etaao", typeof(DecorationIconNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvs21etaap", typeof(DecorationInfoNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvs4y4ta65", typeof(LeagueIconNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvsfrita9r", typeof(MaintenanceNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvsxw7ta54", typeof(RewardNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvtcuqta81", typeof(CowboyLevelNode));
            // Same key as CowboyInfoNode.URL.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvtr7xtaa5", typeof(CowboyInfoNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvupq0taed", typeof(ObjectIconNode7));
            // Same key as ForemanEquipmentNode.URL.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvurcktabv", typeof(ForemanEquipmentNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvv43mtae0", typeof(StarMaxNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvv5a516", typeof(ItemIconNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvv9ultads", typeof(AlerSellCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvvfpsa3q", typeof(StarNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvvyp7tafe", typeof(LackOfGoldNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvw35hta9v", typeof(PlayerNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvwtqqtag8", typeof(UpgradeAllCowboyNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvwtqqtage", typeof(UpgradeAllCowboyNoEnoughNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvxjmbta7a", typeof(RectProgressBar));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvxrxeta5y", typeof(TabLockedNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvyecxta7o", typeof(ObjectLocusNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvyii7tacz", typeof(Bubble1));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvz1fqtaba", typeof(ProductStarNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvzdwrtaco", typeof(RabbitNode));
        }
    }
}
