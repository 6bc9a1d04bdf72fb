/*
 * Builds and manages the material picker used to raise a cowboy's star grade. The list holds grade
 * food cells first, then cowboys of the same star. reload resets all selection state and fetches
 * the candidate cowboys and matching grade food. It then picks the status page, sizes the list
 * (which renders cells through ListItemRenderer) and auto-selects materials. Clicks go to
 * checkedItemEvent, which keeps selectedCowboyList, selectedHireNodes, upgradeStarFoodCount,
 * selectedFoodDic and _skillAddLevel in step. After each change it calls
 * parentNode.reloadPromoteBtn. parentNode and inBattleList must be assigned before reload, because
 * reload reads both.
 */
using System;
using System.Collections.Generic;
using CommonUI;
using FairyGUI;

namespace CowboyPackUI
{
    public class CowboyUpgradeStarListNode : GComponent
    {
        public const string URL = "ui://gb6c1bmsmbus31";

        /// <summary>
        /// Page names: None and Checked are also used on each cell's checkedStatus controller; the
        /// others are only set on this node's status controller.
        /// </summary>
        private const string None = "none";
        private const string Checked = "checked";
        private const string Show = "show";
        private const string Promote = "promote";
        private const string Max = "max";
        private const string NoMaterial = "noMaterial";
        /// <summary>
        /// Rich-text star image, repeated once per star to build the grade string in the prompt
        /// label.
        /// </summary>
        private const string StarIcon = "<img src='ui://CommonUI/StarIcon' width='100' height='100'/>";

        /// <summary>
        /// Candidate cowboys of the same star as the one being promoted; they are rendered after
        /// all food cells.
        /// </summary>
        public ForemanData[] foremanDatas;
        private ForemanData _foremanData;

        /// <summary>
        /// Grade food the player owns for this grade; only the first entry is ever rendered or
        /// selected.
        /// </summary>
        public List<FoodData> foodDatas;

        /// <summary>
        /// Ids of the cowboys currently picked as material; a cowboy is added on check and removed
        /// on uncheck or eviction.
        /// </summary>
        public List<int> selectedCowboyList;
        /// <summary>
        /// Holds at most one entry, the food id mapped to the picked amount, because
        /// reloadSelectedFood clears it before adding.
        /// </summary>
        public Dictionary<string, int> selectedFoodDic;
        /// <summary>
        /// Picked cells in selection order; index 0 is the oldest pick and is the one evicted when
        /// the selection is full.
        /// </summary>
        public List<HiredNode> selectedHireNodes;
        /// <summary>
        /// Number of food units picked; each checked food cell counts as one unit.
        /// </summary>
        public int upgradeStarFoodCount;
        bool _isCantChoose;
        public List<int> inBattleList;

        /// <summary>
        /// Number of picked cowboys that share the promoted cowboy's config and have a hero skill;
        /// it is passed to the skill description animation.
        /// </summary>
        int _skillAddLevel; 

        public CowboyPromoteNode parentNode;

        public Controller status;
        public GTextField consumeLabel;
        public GList hiredList;
        public GRichTextField promoteLabel;
        public GRichTextField maxStarLabel;

        /// <summary>
        /// True only when the cowboys and food picked exactly match the required count. For
        /// example, if 3 are needed and 2 cowboys plus 1 food are picked, then 3 - 2 - 1 == 0. It
        /// is false before reload has run.
        /// </summary>
        public bool isCantChoose
        {
            get
            {
                if (_foremanData == null)
                {
                    return false;
                }
                
                return DataHandler<ForemanDataHandler>.Instance.GetUpgradeStarCount(_foremanData.Grade) - selectedCowboyList.Count - upgradeStarFoodCount == 0;
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            awake();
        }

        /// <summary>
        /// Runs after base construction has bound hiredList through ConstructFromXML, so the list
        /// can be wired up here.
        /// </summary>
        void awake()
        {
            hiredList.itemRenderer = ListItemRenderer;
            hiredList.onClickItem.Add(checkedItemEvent);

            selectedCowboyList = new List<int>();
            selectedFoodDic = new Dictionary<string, int>();
            selectedHireNodes = new List<HiredNode>();
        }

        /// <summary>
        /// Resets all selection state first, so nothing from the previously shown cowboy carries
        /// over into the new list.
        /// </summary>
        public void reload(ForemanData data)
        {
            selectedHireNodes.Clear();
            selectedCowboyList.Clear();
            selectedFoodDic.Clear();
            upgradeStarFoodCount = 0;
            _skillAddLevel = 0;
            
            _foremanData = data;
            foremanDatas = DataHandler<ForemanDataHandler>.Instance.GetTheSameStarForeman(_foremanData, inBattleList);

            foodDatas = DataHandler<FoodDataHandler>.Instance.GetFoodDatas(
                x =>
                {
                    // Food qualifies only if the player owns some, it is of grade type, and its
                    // grade equals the cowboy's current grade.
                    return x.Count > 0 && x.Config.Type == "grade" &&
                           x.Config.Grade == _foremanData.Grade;
                });

            // Max grade overrides everything else. Otherwise a cowboy below max level gets None,
            // and its list stays empty.
            string newStatus = data.IsMaxLevel ? Show : None;
            if (data.IsMaxGrade)
            {
                newStatus = Max;
            }
            // Empties the list first, so the None and Max pages show no leftover cells.
            hiredList.numItems = 0;
            if (newStatus == Show)
            {
                // One cell per food unit plus one per cowboy. For example, 2 cowboys and food with
                // IntCount 3 give 5 cells, with food at indices 0–2.
                int count = foodDatas.Count != 0 ? foremanDatas.Length + foodDatas[0].IntCount : foremanDatas.Length;
                newStatus = count != 0 ? Show : NoMaterial;
                hiredList.numItems = count;
                hiredList.ResizeToFit(count);
                // Runs after numItems is set, because auto-selection walks the list children that
                // the list just created.
                autoSelectedUpgradeStarMaterial();
            }
            status.selectedPage = newStatus;

            // Fills the parent's prompt with the required count and one star icon per current
            // grade; grade 3, for example, yields three images.
            string text = Common.LocalizedStringForKey("COMSUME {0} {1} STARRED COWBOYS TO PROMOTE", true);
            string grade = string.Empty;
            for (int i = 0; i < _foremanData.Grade; i++)
            {
                grade = grade + StarIcon;
            }

            parentNode.upgradeStarPromptLabel.text = string.Format(text,
                DataHandler<ForemanDataHandler>.Instance.GetUpgradeStarCount(_foremanData.Grade), grade);
        }

        /// <summary>
        /// Maps a list index to a cell. Indices below the food count show the single food entry.
        /// Later indices map to cowboys offset by the food IntCount: with IntCount 3, index 4 shows
        /// foremanDatas[1].
        /// </summary>
        void ListItemRenderer(int index, GObject obj)
        {
            HiredNode node = obj as HiredNode;
            if (foodDatas.Count != 0)
            {
                if (index < foodDatas[0].Count)
                {
                    node.FoodReload(foodDatas[0]);
                }
                else
                {
                    int foremanIndex = index - foodDatas[0].IntCount;
                    ForemanData data = foremanDatas[foremanIndex];
                    // Cells of the same config as the promoted cowboy may play the skill animation
                    // inside HiredNode.
                    bool isPlayAni = (data.ConfigId == _foremanData.ConfigId);
                    // battleIndex becomes the cowboy's position in inBattleList, IC.NotFound when
                    // there is no list, or IC.MinusTwo when the cowboy is not in a team.
                    // HiredNode.Reload reads it to choose the team label.
                    if (data.IsInBattleTeam)
                    {
                        if (inBattleList != null)
                        {
                            int battleIndex = inBattleList.FindIndex(x => { return x == data.Id; });
                            node.battleIndex = battleIndex;
                        }
                        else
                        {
                            node.battleIndex = IC.NotFound;
                        }
                    }
                    else
                    {
                        node.battleIndex = IC.MinusTwo;
                    }

                  
                    // battleIndex is set before this call because the ForemanData setter runs
                    // HiredNode.Reload, which reads battleIndex.
                    node.ForemanItemReload(data, isPlayAni, isUpgrade: true);
                }
            }
            else
            {
                ForemanData data = foremanDatas[index];

                if (data.IsInBattleTeam)
                {
                    if (inBattleList != null)
                    {
                        int battleIndex = inBattleList.FindIndex(x => { return x == data.Id; });
                        node.battleIndex = battleIndex;
                    }
                    else
                    {
                        node.battleIndex = IC.NotFound;
                    }
                }
                else
                {
                    node.battleIndex = IC.MinusTwo;
                }

                bool isPlayAni = (data.ConfigId == _foremanData.ConfigId);
                node.ForemanItemReload(data, isPlayAni, isUpgrade: true);
            }
        }

        /// <summary>
        /// Toggles a cell. Food cells have a null ForemanData (FoodReload clears it), and cowboy
        /// cells have a null foodNode.foodData (ForemanItemReload clears it). That is how the two
        /// kinds are told apart here.
        /// </summary>
        void checkedItemEvent(EventContext eventContext)
        {
            HiredNode node = eventContext.data as HiredNode;

            string selectedPage = node.checkedStatus.selectedPage;
            ForemanData data = node.ForemanData;
            FoodData foodData = node.foodNode.foodData;

            int foremanDataId = 0;
            bool isPlaySkillUpEffect = false;
            if (data != null)
            {
                foremanDataId = data.Id;
                HeroSkillConfig heroSkillConfig = data.Config.HeroSkillData;
                // Picking or dropping such a cowboy moves the skill level preview up or down.
                isPlaySkillUpEffect = (data.ConfigId == _foremanData.ConfigId && heroSkillConfig != null);
            }
            // Unchecking undoes exactly what checking did: remove the id or one food unit, then
            // the cell.
            if (selectedPage == Checked)
            {
                if (data != null)
                {
                    selectedCowboyList.Remove(foremanDataId);

                    if (isPlaySkillUpEffect)
                    {
                        // The guard keeps _skillAddLevel from going below zero.
                        if (_skillAddLevel > 0)
                        {
                            _skillAddLevel--;
                            parentNode.attributeNode.skillDescNode.playAniEvent(_skillAddLevel);
                        }
                    }
                }
                else
                {
                    if (foodData != null)
                    {
                        upgradeStarFoodCount--;
                        reloadSelectedFood(foodData, upgradeStarFoodCount);
                    }
                }

                selectedHireNodes.Remove(node);
                node.checkedStatus.selectedPage = None;
            }
            else
            {
                // When the selection is already full, the oldest pick is evicted before the new
                // one is added, so the total stays at the requirement. For example, with 2 needed
                // and picks A then B, clicking C unchecks A and keeps B and C.
                if (isCantChoose)
                {
                    if (selectedHireNodes.Count != 0)
                    {
                        HiredNode lastNode = selectedHireNodes[0];
                        lastNode.checkedStatus.selectedPage = None;
                        selectedHireNodes.Remove(lastNode);
                        if (lastNode.ForemanData != null)
                        {
                            selectedCowboyList.Remove(lastNode.ForemanData.Id);
                            bool isLastPlaySkillUpEffect = (lastNode.ForemanData.ConfigId == _foremanData.ConfigId &&
                                                            lastNode.ForemanData.Config.HeroSkillData != null);

                            if (isLastPlaySkillUpEffect)
                            {
                                if (_skillAddLevel > 0)
                                {
                                    _skillAddLevel--;
                                    parentNode.attributeNode.skillDescNode.playAniEvent(_skillAddLevel);
                                }
                            }
                        }
                        else
                        {
                            // When the evicted pick is food, the food data is taken from the
                            // evicted cell.
                            upgradeStarFoodCount--;
                            reloadSelectedFood(lastNode.foodNode.foodData, upgradeStarFoodCount);
                        }
                    }
                }
                
                // A cell is recorded in selectedHireNodes only if it carries a cowboy or food
                // data.
                if (data != null)
                {
                    selectedCowboyList.Add(foremanDataId);
                    if (isPlaySkillUpEffect)
                    {
                        if (_skillAddLevel >= 0)
                        {
                            _skillAddLevel++;
                            parentNode.attributeNode.skillDescNode.playAniEvent(_skillAddLevel);
                        }
                    }
                    selectedHireNodes.Add(node);
                }
                else
                {
                    if (foodData != null)
                    {
                        upgradeStarFoodCount++;
                        reloadSelectedFood(foodData, upgradeStarFoodCount);
                        selectedHireNodes.Add(node);
                    }
                }

                node.checkedStatus.selectedPage = Checked;
            }

            // The parent re-reads the selection state to refresh its promote button.
            parentNode.reloadPromoteBtn();
        }

        /// <summary>
        /// Walks the list children in order until needCount cells are picked, so food cells, which
        /// come first, are preferred. Cowboys in a battle team are skipped and left unchecked. For
        /// example, with 3 needed, 2 food units and cowboys [X in team, Y], it picks food, food, Y.
        /// upgradeStarFoodCount and _skillAddLevel are not reset here; reload resets them before
        /// calling.
        /// </summary>
        public void autoSelectedUpgradeStarMaterial()
        {
            if (foodDatas.Count == 0 && foremanDatas.Length == 0)
            {
                return;
            }

            int needCount = DataHandler<ForemanDataHandler>.Instance.GetUpgradeStarCount(_foremanData.Grade);
            
            // 清除缓存数据
            selectedCowboyList.Clear();
            selectedFoodDic.Clear();
            selectedHireNodes.Clear();

            bool isPlaySkillUpEffect = false;
            // All food cells share foodDatas[0], so the last one seen serves as the food to
            // record.
            FoodData autoCheckFoodData = null;
            var children = hiredList.GetChildren();
            for (int i = 0; i < children.Length; i++)
            {
                if (selectedHireNodes.Count >= needCount)
                {
                    break;
                }

                HiredNode node = children[i] as HiredNode;
                if (node == null)
                {
                    // Stops at the first child that is not a HiredNode.
                    break;
                }

                if (node.ForemanData != null)
                {
                    if (!node.ForemanData.IsInBattleTeam)
                    {
                        selectedCowboyList.Add(node.ForemanData.Id);
                        isPlaySkillUpEffect = (node.ForemanData.ConfigId == _foremanData.ConfigId &&
                                               node.ForemanData.Config.HeroSkillData != null);
                        if (isPlaySkillUpEffect)
                        {
                            _skillAddLevel++;
                            parentNode.attributeNode.skillDescNode.playAniEvent(_skillAddLevel);
                        }
                    }
                }
                else
                {
                    upgradeStarFoodCount++;
                    autoCheckFoodData = node.foodNode.foodData;
                }

                if (node.ForemanData != null)
                {
                    if (!node.ForemanData.IsInBattleTeam)
                    {
                        node.checkedStatus.selectedPage = Checked;
                        selectedHireNodes.Add(node);
                    }
                }
                else
                {
                    node.checkedStatus.selectedPage = Checked;
                    selectedHireNodes.Add(node);
                }
            }

            // This pass builds needCount star icons, whereas reload builds one per current grade.
            string text = Common.LocalizedStringForKey("COMSUME {0} {1} STARRED COWBOYS TO PROMOTE", true);
            string grade = string.Empty;
            for (int i = 0; i < needCount; i++)
            {
                grade = grade + StarIcon;
            }
            parentNode.upgradeStarPromptLabel.text = string.Format(text,
                DataHandler<ForemanDataHandler>.Instance.GetUpgradeStarCount(_foremanData.Grade), grade);

            // When no food was picked, autoCheckFoodData is null and selectedFoodDic stays empty
            // from the Clear above.
            reloadSelectedFood(autoCheckFoodData, upgradeStarFoodCount);
            parentNode.reloadPromoteBtn();
        }

        /// <summary>
        /// Replaces the food selection with a single entry of the food id and count; a null food
        /// leaves the dictionary untouched.
        /// </summary>
        public void reloadSelectedFood(FoodData data, int count)
        {
            if (data == null)
            {
                return;
            }

            selectedFoodDic.Clear();
            selectedFoodDic.Add(ObjectConvert.toString(data.Id, null), count);
        }

        public static CowboyUpgradeStarListNode CreateInstance()
        {
            return (CowboyUpgradeStarListNode)UIPackage.CreateObject("CowboyPackUI", "CowboyUpgradeStarListNode");
        }

        /// <summary>
        /// Binds controllers and children by position, so the component's child order in the UI
        /// package must match these indices.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            consumeLabel = (GTextField)GetChildAt(2);
            hiredList = (GList)GetChildAt(4);
            promoteLabel = (GRichTextField)GetChildAt(5);
            maxStarLabel = (GRichTextField)GetChildAt(6);
        }
    }
}
