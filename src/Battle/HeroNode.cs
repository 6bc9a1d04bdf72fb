/*
 * Lays out one hero's battle display: the health bar, the buff row inside it, the winner badge and
 * the boss or normal layout for the left or right side. Buff icons are pooled in _buffList:
 * addBuff reuses the first hidden node or creates a new one, and ReloadViewData hides nodes again,
 * so visibility marks which slots are in use. reloadBuffView stacks visible buffs from the left
 * edge, or from the right edge on the right side. locationType should be set before ReloadNodeView
 * and buff layout, since both branch on it. Awake must run before addBuff because it creates the
 * list.
 */
using System.Collections.Generic;
using FairyGUI;
using Spine.Unity;
using DG.Tweening;
using UnityEngine;

namespace Battle
{
    public class HeroNode : GComponent
    {
        private List<BuffAniNode> _buffList;

        /// <summary>
        /// Compared against Lowercase.Right; any other value, including null, takes the left-side
        /// branches.
        /// </summary>
        private string _locationType; //left,right

        public const float GreenPercent = 1.0f;
        public const float OrangePercent = 0.6666667f;
        public const float RedPercent = 0.33333334f;

        /// <summary>
        /// Captured in Awake so that ReloadWinnerNodeView can move the winner badge back after it
        /// has been repositioned.
        /// </summary>
        private Vector2 _winnerOriginalXY;

        public BattleInput battleInput;
        public BattleNode battleNode;

        public Controller status;

        public EquipmentSkillIconListNode propIconListNode;
        public HeroAnimeNode leftAnimeNode;
        public HeroAnimeNode rightAnimeNode;
        public WinnerNode winnerNode;
        public GGraph damagePointNode;
        public BloodBar bloodBar;
        public const string URL = "ui://14mji3uqjla3b";





        public void PlayLeftWinnerAnimation()
        {

        }

        private void PlayMoveBageNodeAnimation()
        {
        }

        private void MoveBageNodeEnd()
        {
            battleNode.ReloadBadge();
        }

        public void PlayRightWinnerAnimation()
        {

            winnerNode.visible = true;
        }

        public string locationType
        {
            get
            {
                return _locationType;
            }
            set
            {
                // Because of this early return, assigning the current value does not reapply the
                // winner badge page.
                if (_locationType == value)
                {
                    return;
                }
                _locationType = value;
                if (_locationType == Lowercase.Right)
                {
                    winnerNode.status.selectedPage = "notIcon";
                }
                else
                {
                    winnerNode.status.selectedPage = "hadIcon";
                }
            }
        }
        #region Buff

        private void initBuffList()
        {
            _buffList = new List<BuffAniNode>();
        }

        public void addBuff(int skillId, string buffType, float duration)
        {
            // A hidden node is reused first, so the number of created nodes only grows to the most
            // buffs ever shown at once.
            BuffAniNode node = _buffList.Find(x => { return !x.visible; });
            if (node == null)
            {
                node = BuffAniNode.CreateInstance();

                bloodBar.buffNode.AddChild(node);

                _buffList.Add(node);
            }

            node.visible = true;
            node.skillId = skillId;
            // The mask starts at zero height with the node's width. The entry transition plays
            // first, and only when it finishes does PlayAni grow the mask to the node's size over
            // duration.
            node.mask.size = new Vector2(node.actualWidth, 0);
            node.buffNode.buffStatus.selectedPage = buffType;

            node.animation.Play(() =>
            {
                node.PlayAni(duration);
            });

            reloadBuffView();
        }

        private void reloadBuffView()
        {
            if (locationType == Lowercase.Right)
            {
                // Right side: nodes are placed from the right edge leftwards with a 10 px gap. For
                // example, with a 200 px row and 40 px icons, the first sits at x 160 and the
                // second at 110.
                float x = bloodBar.buffNode.actualWidth;
                foreach (BuffAniNode node in _buffList)
                {
                    if (!node.visible)
                    {
                        continue;
                    }
                    node.x = x - node.actualWidth;
                    x = x - 10.0f - node.actualWidth;
                }
            }
            else
            {
                float x = 0;
                foreach (BuffAniNode node in _buffList)
                {
                    if (!node.visible)
                    {
                        continue;
                    }
                    node.x = x;
                    x = x + node.actualWidth + 10.0f;
                }
            }

        }

        public void BuffStop(int skillId)
        {
            // Find returns the first match, so if several nodes share a skill id, only the
            // earliest in the list is paused.
            BuffAniNode node = _buffList.Find(x => x.skillId == skillId);
            if (node == null || node.displayObject.gameObject == null)
            {
                return;
            }
            node.StopAni();
            node.pause = true;
        }

        public void BuffRestore(int skillId)
        {
            BuffAniNode node = _buffList.Find(x => { return x.skillId == skillId; });

            if (node == null || node.displayObject.gameObject == null)
            {
                return;
            }

            node.RestoreAni();
            node.pause = false;
        }

        public void resetBuff(int skillId)
        {
            BuffAniNode node = _buffList.Find(x => { return x.skillId == skillId; });
            ReloadViewData(node);
        }

        public void resetAllBuff()
        {
            foreach (BuffAniNode node in _buffList)
            {
                ReloadViewData(node);
            }
        }

        private void ReloadViewData(BuffAniNode node)
        {
            if (node == null)
            {
                return;
            }
            // Paused buffs are kept, so resetAllBuff clears only running ones. Clearing hides the
            // node and sets skillId to 0, which returns it to the pool. The layout of the
            // remaining nodes is recomputed only on the next addBuff.
            if (node.displayObject.gameObject != null && node.visible && node.pause == false)
            {

                node.visible = false;
                node.skillId = 0;
            }
        }

        #endregion

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            Awake();
        }
        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }
        private void OnDestroy()
        {
            _buffList.Clear();
            _buffList = null;
            battleInput = null;
            battleNode = null;
        }
        private void Awake()
        {
            // base.ConstructFromResource has already run ConstructFromXML, so winnerNode is bound
            // by the time its position is read here.
            _winnerOriginalXY = winnerNode.xy;
            initBuffList();
        }

        public void UpdateHealth(int health, int maxHealth)
        {
            bloodBar.value = health;
            bloodBar.max = maxHealth;
            // The thresholds are two thirds and one third. For example, 50 of 100 gives 0.5, which
            // is orange; 2/3 or more is green, and below 1/3 is red. With maxHealth 0 the division
            // does not throw: 0/0 is NaN, fails both tests and shows red, while a positive health
            // gives infinity and shows green.
            float percent = (float)health / (float)maxHealth;
            if (percent >= 0.6666667f)
            {
                bloodBar.status.selectedPage = "green";
            }
            else if (percent < 0.6666667f && percent >= RedPercent)
            {
                bloodBar.status.selectedPage = "orange";
            }
            else
            {
                bloodBar.status.selectedPage = "red";
            }
        }

        private void ReloadWinnerNodeView()
        {

            winnerNode.visible = false;
            winnerNode.xy = _winnerOriginalXY;
            winnerNode.ReloadView();
        }

        /// <summary>
        /// Resets the winner badge first, then picks the layout page from isBoss and the side, and
        /// switches the bar's icon between the boss icon and the health icon.
        /// </summary>
        public void ReloadNodeView(HeroInstanceData heroData)
        {
            ReloadWinnerNodeView();
            if (heroData.isBoss)
            {
                if (locationType == Lowercase.Right)
                {
                    status.selectedPage = "bossRight";
                }
                else
                {
                    status.selectedPage = "bossLeft";
                }
                bloodBar.iconStatus.selectedPage = "boss";
            }
            else
            {
                if (locationType == Lowercase.Right)
                {
                    status.selectedPage = "normalRight";
                }
                else
                {
                    status.selectedPage = "normalLeft";
                }
                bloodBar.iconStatus.selectedPage = "hp";
            }

        }

        public static new HeroNode CreateInstance()
        {
            return (HeroNode)UIPackage.CreateObject("Battle", "HeroNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            propIconListNode = (EquipmentSkillIconListNode)GetChildAt(0);
            leftAnimeNode = (HeroAnimeNode)GetChildAt(1);
            rightAnimeNode = (HeroAnimeNode)GetChildAt(2);
            winnerNode = (WinnerNode)GetChildAt(3);
            damagePointNode = (GGraph)GetChildAt(4);
            bloodBar = (BloodBar)GetChildAt(5);
        }
    }
}
