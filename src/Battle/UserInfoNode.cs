/*
 * Shows one player's battle header: a hero avatar strip and a badge strip for each side, plus
 * player info, all driven by the round number. startGame gives each hero a round from its list
 * position and fills two lists with the same hero objects, left in round order and right reversed.
 * prepareRound then marks the current hero on each side, loads the enlarged avatar and the
 * next-hero preview, and redraws the strip for the mode. PVE battles use the slot lists (the Kof
 * path) and other modes use the badge lists (the Solo path). Both renderers read _round, the
 * select indices and locationType, so these must be set before numItems is assigned.
 */
using System;
using System.Collections.Generic;
using Core.ObjectModel;

namespace Battle
{
    public class UserInfoNode : FairyGUI.GComponent
    {
        /// <summary>
        /// Its battleInput.battleModeType chooses between the Kof and Solo views, so it must be set
        /// before startGame or prepareRound is called.
        /// </summary>
        public BattleData battleData;

        /// <summary>
        /// Both lists hold the same HeroInstanceData objects, left in ascending round and right in
        /// descending round, so with three heroes the round 1 hero is left index 0 and right index
        /// 2.
        /// </summary>
        private List<HeroInstanceData> _leftTeamData;
        private List<HeroInstanceData> _rightTeamData;

        /// <summary>
        /// Index of the current round's hero in each list, as returned by FindIndex; the renderers
        /// compare each row index against it.
        /// </summary>
        private int _leftSelectIndex;
        private int _rightSelectIndex;

        /// <summary>
        /// Compared with Lowercase.Right to decide which of the two lists the renderers and the
        /// Beforehand methods read.
        /// </summary>
        public string locationType;
        /// <summary>
        /// Current round, set by startGame and prepareRound; BadgeRenderer treats a hero whose
        /// round is not below it as not yet fought.
        /// </summary>
        private int _round;
        private string _type;

        public FairyGUI.Controller status;                  //控列器
        public HeroAvatarListNode heroAvatarListNode;       //英雄头列表
        public BattlePlayerInfoNode userInfo;               //用户信息列表
        public const string URL = "ui://14mji3uqjla35";

        //玩家的类型 scene/battle
        public string type
        {
            get { return _type; }
            set
            {
                // An unchanged value returns early, so the same page is not re-selected on all
                // four controllers; the page name must exist on each of them.
                if (_type == value)
                {
                    return;
                }
                _type = value;

                userInfo.status.selectedPage = _type;
                heroAvatarListNode.status.selectedPage = _type;
                heroAvatarListNode.bigNode.status.selectedPage = _type;

                status.selectedPage = _type;
            }
        }

        public override void ConstructFromResource()
        {
            // The base call builds the children and runs ConstructFromXML, so heroAvatarListNode
            // is already bound when its lists get renderers below.
            base.ConstructFromResource();

            _leftTeamData = new List<HeroInstanceData>();
            _rightTeamData = new List<HeroInstanceData>();

            // Both sides of a strip share one renderer, which picks its data list by locationType
            // rather than by which list called it.
            heroAvatarListNode.heroLeftSlotList.itemRenderer = SlotRenderer;
            heroAvatarListNode.heroRightSlotList.itemRenderer = SlotRenderer;
            heroAvatarListNode.heroBadgeLeftSlotList.itemRenderer = BadgeRenderer;
            heroAvatarListNode.heroBadgeRightSlotList.itemRenderer = BadgeRenderer;
        }


        public override void Dispose()
        {
            battleData = null;
            _leftTeamData.Clear();
            _leftTeamData = null;
            base.Dispose();
        }

        /// <summary>
        /// Slot state for the Kof strip: the selected row shows "selected" and any other row shows
        /// "death" or the normal page by isDeath; index must lie within the chosen team list.
        /// </summary>
        private void SlotRenderer(int index, FairyGUI.GObject item)
        {
            HeroSlotNode slotNode = item as HeroSlotNode;

            if (locationType == Lowercase.Right)
            {
                if (_rightSelectIndex == index)
                {
                    slotNode.status.selectedPage = "selected";
                }
                else
                {
                    HeroInstanceData heroInstanceData = _rightTeamData[index];
                    slotNode.status.selectedPage = heroInstanceData.isDeath ? "death" : ControllerDefine.Normal;
                }
            }
            else
            {
                if (_leftSelectIndex == index)
                {
                    slotNode.status.selectedPage = "selected";
                }
                else
                {
                    HeroInstanceData heroInstanceData = _leftTeamData[index];
                    slotNode.status.selectedPage = heroInstanceData.isDeath ? "death" : ControllerDefine.Normal;
                }
            }
        }

        /// <summary>
        /// Badge state for the Solo strip. With _round 3, the selected row shows None and so does a
        /// hero of round 3 or later, while a round 1 hero that died shows "fail" and one still
        /// alive shows "win".
        /// </summary>
        private void BadgeRenderer(int index, FairyGUI.GObject item)
        {
            BadgeNode badgeNode = item as BadgeNode;

            if (locationType == Lowercase.Right)
            {
                if (_rightSelectIndex == index)
                {
                    badgeNode.status.selectedPage = ControllerDefine.None;  //头像是放大状态
                }
                else
                {
                    HeroInstanceData heroInstanceData = _rightTeamData[index];
                    // A hero whose round is not yet below _round has not finished a fight, so no
                    // result badge is shown.
                    if (heroInstanceData.round >= _round)
                    {
                        badgeNode.status.selectedPage = ControllerDefine.None;
                        return;
                    }

                    badgeNode.status.selectedPage = heroInstanceData.isDeath ? "fail" : "win";
                }
            }
            else
            {
                if (_leftSelectIndex == index)
                {
                    badgeNode.status.selectedPage = ControllerDefine.None;  //头像是放大状态
                }
                else
                {
                    HeroInstanceData heroInstanceData = _leftTeamData[index];
                    if (heroInstanceData.round >= _round)
                    {
                        badgeNode.status.selectedPage = ControllerDefine.None;
                        return;
                    }

                    badgeNode.status.selectedPage = heroInstanceData.isDeath ? "fail" : "win";
                }
            }
        }

        //开始战斗
        public void startGame(ExtendList<HeroInstanceData> teamData)
        {
            // Rounds start at 1 to match the round numbers addAvatars assigns.
            _round = 1;
            addAvatars(teamData);
        }

        private void addAvatars(ExtendList<HeroInstanceData> teamData)
        {
            _leftTeamData.Clear();
            _rightTeamData.Clear();

            int i = 0;
            foreach (HeroInstanceData heroInstanceData in teamData)
            {
                // The round is written into the shared hero object itself, so the order of
                // teamData sets the fight order.
                heroInstanceData.round = i + 1;
                _leftTeamData.Add(heroInstanceData);
                _rightTeamData.Add(heroInstanceData);
                ++i;
            }
            // The negated comparison sorts by descending round, which makes the right list the
            // left list reversed.
            _rightTeamData.Sort((x, y) =>
            {
                return -x.round.CompareTo(y.round);
            });

            // Fills the strip through the renderers now that both lists and _round are set.
            ReloadView();
        }

        //准备回合
        public void prepareRound(int round)
        {
            // Stored first because the renderers triggered below compare against _round.
            _round = round;
            if (battleData.battleInput.battleModeType == BattleModeType.PVE)
            {
                prepareRoundByKof(round);
            }
            else
            {
                prepareRoundBySolo(round);
            }
        }
        
        
        /// <summary>
        /// Selects the round's hero on both sides, loads the enlarged avatar from the left list and
        /// shows the following hero as a preview. With three heroes and round 2, left index 1 is
        /// selected and nextRound 3 reads left index 2, the round 3 hero; with round 3 the preview
        /// is skipped and hidden.
        /// </summary>
        private void ReloadRrepareView(int round)
        {
            //左边
            _leftSelectIndex = _leftTeamData.FindIndex(x => x.round == round);
            // IC.NotFound is compared with the FindIndex result; when they match, the big avatar
            // keeps its previous hero.
            if (_leftSelectIndex != IC.NotFound)
            {
                HeroInstanceData heroInstanceData = _leftTeamData.objectValue(_leftSelectIndex) as HeroInstanceData;
                if (heroInstanceData != null)
                {
                    heroAvatarListNode.bigNode.reloadView(heroInstanceData);
                }
            }
            //右边
            _rightSelectIndex = _rightTeamData.FindIndex(x => x.round == round);
            
            //数据刷新
            int nextRound = round + 1;
            // A hero's left list position is its round minus one, so index nextRound - 1 is the
            // hero who fights next.
            if (nextRound <= _leftTeamData.Count)
            {
                HeroInstanceData heroInstanceData = _leftTeamData.objectValue(nextRound - 1) as HeroInstanceData;
                if (heroInstanceData != null)
                {
                    heroAvatarListNode.avatarNode1.IconURL = heroInstanceData.heroIconUrl;
                    heroAvatarListNode.avatarNode1.Grade = heroInstanceData.grade;
                    heroAvatarListNode.avatarNode1.Level = heroInstanceData.level;
                }
            }
            
            
            // The preview and its label are visible only while a later round remains.
            heroAvatarListNode.nextLabel.visible = round < _leftTeamData.Count;
            heroAvatarListNode.avatarNode1.visible = round < _leftTeamData.Count;
        }

        //1V1准备回合
        private void prepareRoundBySolo(int round)
        {
            ReloadRrepareView(round);
            ReloadViewBySolo();
        }


        //KOF准备回合
        private void prepareRoundByKof(int round)
        {
            ReloadRrepareView(round);
            ReloadView();
        }

        //刷新
        private void ReloadView()
        {
            if (battleData.battleInput.battleModeType == BattleModeType.PVE)
            {
                ReloadViewByKof();
            }
            else
            {
                ReloadViewBySolo();
            }
        }
        /// <summary>
        /// Setting numItems makes each list call SlotRenderer for every row, refreshing all slot
        /// states.
        /// </summary>
        private void ReloadViewByKof()
        {
            heroAvatarListNode.heroLeftSlotList.numItems = _leftTeamData.Count;
            heroAvatarListNode.heroRightSlotList.numItems = _rightTeamData.Count;
        }
        //刷新显示KOF
        public void BeforehandReloadViewByKof(int round)
        {
            _leftSelectIndex = _leftTeamData.FindIndex(x => x.round == round);
            _rightSelectIndex = _rightTeamData.FindIndex(x => x.round == round);
            
            ReloadViewByKof();
        }
        
        /// <summary>
        /// Assigning numItems re-runs BadgeRenderer for every badge on both sides.
        /// </summary>
        private void ReloadViewBySolo()
        {
            heroAvatarListNode.heroBadgeLeftSlotList.numItems = _leftTeamData.Count;
            heroAvatarListNode.heroBadgeRightSlotList.numItems = _rightTeamData.Count;
        }
        
        //刷新显示1v1
        public void BeforehandReloadViewBySolo(int round)
        {
            _leftSelectIndex = _leftTeamData.FindIndex(x => x.round == round);
            _rightSelectIndex = _rightTeamData.FindIndex(x => x.round == round);

            FairyGUI.GObject item;
            HeroInstanceData heroInstanceData;
            if (locationType == Lowercase.Right)
            {
                item = heroAvatarListNode.heroBadgeRightSlotList.GetChildAt(_rightSelectIndex);
                heroInstanceData = _rightTeamData[_rightSelectIndex];
            }
            else
            {
                item = heroAvatarListNode.heroBadgeLeftSlotList.GetChildAt(_leftSelectIndex);
                heroInstanceData = _leftTeamData[_leftSelectIndex];
            }
            BadgeNode badgeNode = item as BadgeNode;
            
            if (heroInstanceData.isDeath)
            {
                badgeNode.status.selectedPage = "fail";
            }
            else
            {
                badgeNode.status.selectedPage = "win";
                badgeNode.PlayWinAin();
            }
        }


        /// <summary>
        /// Applies the BadgeRenderer rule to the selected row of the shown side only.
        /// </summary>
        private void ReloadSoloView()
        {
            FairyGUI.GObject item;
            HeroInstanceData heroInstanceData;
            if (locationType == Lowercase.Right)
            {
                item = heroAvatarListNode.heroRightSlotList.GetChildAt(_rightSelectIndex);
                heroInstanceData = _rightTeamData[_rightSelectIndex];
            }
            else
            {
                item = heroAvatarListNode.heroBadgeLeftSlotList.GetChildAt(_leftSelectIndex);
                heroInstanceData = _leftTeamData[_leftSelectIndex];
            }
            BadgeNode slotNode = item as BadgeNode;
            //插入状态
            if (heroInstanceData.round >= _round)
            {
                slotNode.status.selectedPage = ControllerDefine.None;
                return;
            }

            slotNode.status.selectedPage = heroInstanceData.isDeath ? "fail" : "win";
        }


        /// <summary>
        /// Builds the component from the "Battle" package; the cast requires that package item to
        /// create this class.
        /// </summary>
        public new static UserInfoNode CreateInstance()
        {
            return (UserInfoNode)FairyGUI.UIPackage.CreateObject("Battle", "UserInfoNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Fields are bound by child and controller position, so the order must match the
            // package layout.
            status = GetControllerAt(0);
            heroAvatarListNode = (HeroAvatarListNode)GetChildAt(0);
            userInfo = (BattlePlayerInfoNode)GetChildAt(1);
        }
    }
}
