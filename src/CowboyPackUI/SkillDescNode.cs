/*
 * Shows a foreman's first hero skill, with one list row per level, and animates an upgrade across
 * those rows. reload fills the name, description, icon and current level and sizes the list;
 * levelItemRenderer then marks each row as current or not yet reached. playAniEvent re-marks the
 * rows for a gain of several levels, remembers the target level's row and scrolls to it.
 * playUpgradeSkillEffect plays that row's transition and the Spine effect. When both finish, it
 * has parentNode recompute its status, reload and accept touch again. playAniEvent must run first
 * or no row animates.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using DG.Tweening;
using Sequence = DG.Tweening.Sequence;
using Spine.Unity;

namespace CowboyPackUI
{
    public class SkillDescNode : GComponent
    {
        public CowboyPromoteNode parentNode;

        public Controller status;
        public GTextField skillNameLabel;
        public GTextField skillDescLabel;
        public GList skillsList;
        public GLoader skillIcon;
        public GTextField skillLevelLabel;
        public GGroup infoGroup;
        public GGraph saGraph;

        HeroSkillConfig _heroSkillData;
        ForemanData _foremanData;
        int _level;

        SkeletonAnimation _skillSa;
        /// <summary>
        /// This is the target level's row: playAniEvent sets it and playUpgradeSkillEffect plays
        /// it.
        /// </summary>
        SkilLevelDesNode _skillLevelDesNode;

        /// <summary>
        /// Row height in pixels, used to turn a row number into a scroll offset.
        /// </summary>
        const int CellNodeH = 50;

        public const string URL = "ui://gb6c1bmsotq134";

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            awake();
        }

        void awake()
        {
            skillsList.itemRenderer = levelItemRenderer;
            _skillSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_270", 2, saGraph);
        }

        void onDestroy()
        {            
            _skillLevelDesNode = null;
            _skillSa = null;
        }

        public void reload(ForemanData data)
        {
            _foremanData = data;
            int skillId = _foremanData.Config.GetHeroFirstSkillId();
            _heroSkillData = ConfigHandler<HeroSkillDataHandler>.Instance.getHeroSkillData(skillId);
            skillDescLabel.text = Common.LocalizedStringForKey(_heroSkillData.SkillContentDesc);
            skillNameLabel.text = Common.LocalizedStringForKey(_heroSkillData.SkillNameDesc);
            _level = _foremanData.SkillLevel;
            skillLevelLabel.text = _level.toString();
            // The list gets two more rows than there are level descriptions. The renderer leaves
            // those extra rows and row 0 unchanged.
            skillsList.numItems = _heroSkillData.SkillLevelDescList.Count + 2;
            status.selectedPage = _heroSkillData != null ? "show" : "none";
            skillIcon.url = _heroSkillData.IconUrl;
        }

        void levelItemRenderer(int index, object obj)
        {
            var skilNode = obj as SkilLevelDesNode;
            if (index != 0)
            {
                // A row whose index falls within the description list gets the text at that index.
                // For example, with _level 2, row 1 is current and row 3 is notUpgrade.
                if (index+1 <= _heroSkillData.SkillLevelDescList.Count)
                {
                    string desc = _heroSkillData.SkillLevelDescList[index];
                    skilNode.skillDescLabel.text = Common.LocalizedStringForKey(desc);
                    string _status = "current";
                    if (_level < index + 1)
                    {
                        index = _level;
                        _status = "notUpgrade";
                    }
                    skilNode.status.selectedPage = _status;
                }
            }
        }

        /// <summary>
        /// index is the number of levels being gained. Nothing happens when there is no skill, when
        /// the level is 0 or already MaxLevel, or when the gain would pass MaxLevel.
        /// </summary>
        public void playAniEvent(int index)
        {
            if (_heroSkillData == null)
                return;
            int count = _heroSkillData.MaxLevel;
            if (_level + index > count)
                return;
            if (_level == count)
                return;
            if (_level == 0)
                return;
            int id = _level - 1;
            int pos = 0;
            string _status = "notUpgrade";
            // Walks the rows from the current level up to MaxLevel. Example with _level 2, index
            // 2, MaxLevel 5: row 1 is current, row 2 waitUpgrade, row 3 upgrade and row 4
            // notUpgrade. The list then scrolls to (3 - 1) * 50 = 100.
            for (int i = id; i < count; i++)
            {
                var node = skillsList.GetChildAt(i) as SkilLevelDesNode;
                // The beyond-target test comes first, so the later branches only see rows up to
                // the target.
                if (i > id + index)
                {
                    _status = "notUpgrade";
                }
                else if (i == id)
                {
                    _status = "current";
                }
                else if (i > id && i == id + index)
                {
                    _status = "upgrade";
                    _skillLevelDesNode = node;
                    pos = i;
                }
                else if (i > id && i < id + index)
                {
                    _status = "waitUpgrade";
                }
                node.status.selectedPage = _status;
            }
            skillsList.scrollPane.SetPosY((pos - 1) * CellNodeH, true);
        }

        public void playUpgradeSkillEffect()
        {
            if (_skillLevelDesNode != null)
            {
                _skillLevelDesNode.skillAnimation.Play();
            }
            // setAnimation returns the effect's length. The refresh waits that long plus 1.57
            // seconds.
            float time = _skillSa.setAnimation("ui1");
            var seq = this.CreateSequence();
            seq.AppendInterval(time + 1.57f).OnComplete(() => {
                // The refresh is skipped if this node has been removed from its parent in the
                // meantime.
                if (parent == null)
                    return;
                parentNode.autoSetStatus(_foremanData);
                parentNode.reload();
                parentNode.touchable = true;
            });
        }

        public static SkillDescNode CreateInstance()
        {
            return (SkillDescNode)UIPackage.CreateObject("CowboyPackUI", "SkillDescNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = this.GetControllerAt(0);
            this.skillNameLabel = (FairyGUI.GTextField)this.GetChildAt(2);
            this.skillDescLabel = (FairyGUI.GTextField)this.GetChildAt(3);
            this.skillsList = (FairyGUI.GList)this.GetChildAt(4);
            this.skillIcon = (FairyGUI.GLoader)this.GetChildAt(6);
            this.skillLevelLabel = (FairyGUI.GTextField)this.GetChildAt(7);
            this.infoGroup = (FairyGUI.GGroup)this.GetChildAt(8);
            this.saGraph = (FairyGUI.GGraph)this.GetChildAt(13);
        }
    }
}
