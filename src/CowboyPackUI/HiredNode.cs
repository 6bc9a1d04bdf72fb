/*
 * A list cell that shows either a cowboy or a food item, switching its type controller between
 * them. ForemanItemReload loads a cowboy through the ForemanData setter, which calls Reload.
 * FoodReload loads food and bypasses the setter. Callers must set battleIndex before assigning a
 * cowboy, because Reload reads it to pick the team label.
 */
using CommonUI;
using FairyGUI;
using FairyGUI.Utils;

namespace CowboyPackUI
{
    public class HiredNode : GButton
    {
        public const string URL = "ui://gb6c1bmsmyae1j";
        private ForemanData _foremanData;
        public ForemanData ForemanData
        {
            get { return _foremanData; }
            set
            {
                _foremanData = value;
                Reload();
            }
        }

        /// <summary>
        /// Set only by FoodItemReload.
        /// </summary>
        public int listIndex;
        /// <summary>
        /// Values at or above IC.NotFound mark the cowboy as being in a battle team; the default
        /// IC.MinusTwo marks it as not in one.
        /// </summary>
        public int battleIndex = IC.MinusTwo;
        bool _isUpgrade;

        #region 界面属性
        public Controller logoStatus;
        public Controller checkedStatus;
        public Controller type;
        public GImage checkedBg;
        public GComponent cowboyNode;
        public MiningLogoNode miningNode;
        public FoodNode foodNode;
        public GGraph saGraph;
        public GTextField teamIndex;
        public GGroup teamGroup;
        public Transition skillAni;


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

        void OnDestroy()
        {
            _foremanData = null;
            skillAni.Stop();
        }

        void Awake()
        {
            cowboyNode.onClick.Add(checkInfoEvent);
        }

        /// <summary>
        /// statusInit also resets the checked page to none, so reloading a cell always leaves it
        /// unchecked.
        /// </summary>
        void Reload()
        {
            statusInit(true);

            if (_foremanData == null)
            {
                return;
            }

            // Exactly IC.NotFound shows the plain team label. Any higher value shows its 1-based
            // position, so battleIndex 1 formats as TEAM with 2.
            if (battleIndex >= IC.NotFound)
            {
                logoStatus.selectedPage = "team";
                if (battleIndex >= IC.NotFound)
                {
                    if (battleIndex == IC.NotFound)
                    {
                        teamIndex.text = Common.LocalizedStringForKey("TEAM", true);
                    }
                    else
                    {
                        teamIndex.text = string.Format(Common.LocalizedStringForKey("TEAM{0}", true), battleIndex + 1);
                    }
                }
            }
            else if (_foremanData.IsInManto)
            {
                logoStatus.selectedPage = "mining";
            }

            
            ForemanAvatarNode avatar = cowboyNode as ForemanAvatarNode;
            avatar.reload(_foremanData);
        }

        /// <summary>
        /// Clears the cowboy through the field rather than the setter, so the cowboy Reload does
        /// not run; statusInit(false) then switches to the food layout.
        /// </summary>
        public void FoodReload(FoodData foodData)
        {
            _foremanData = null;
            foodNode.Reload(foodData);
            statusInit(false);
        }

        public void FoodItemReload(int index, FoodData data)
        {
            _foremanData = null;
            listIndex = index;
            FoodReload(data);
        }

        /// <summary>
        /// The setter runs Reload first. foodNode.foodData is then cleared so that click handling
        /// treats this cell as a cowboy. isUpgrade is only stored.
        /// </summary>
        public void ForemanItemReload(ForemanData data, bool isPlayAni, bool isUpgrade= false)
        {
            _isUpgrade = isUpgrade;
            
            ForemanData = data;
            foodNode.foodData = null;
            if (isPlayAni)
            {
                // The animation plays only when the cowboy's config has a hero skill; otherwise it
                // is left as it was.
                HeroSkillConfig skillConfig = ConfigHandler<HeroSkillDataHandler>.Instance.getHeroSkillData(data.Config.Id);
                if (skillConfig != null)
                {
                    skillAni.Play();
                }
            }
            else
            {
                skillAni.Stop();
            }
     
          
        }

        void statusInit(bool isCowboy)
        {
            checkedStatus.selectedPage = "none";
            logoStatus.selectedPage = "none";
            type.selectedPage = isCowboy ? "cowboy" : "food";
        }

        /// <summary>
        /// Opens the preview only when the cell's grandparent is named cowboyListNode; clicks in
        /// other lists do nothing here.
        /// </summary>
        void checkInfoEvent()
        {
            if (parent.parent.name == "cowboyListNode")
            {
                CowboyPreviewWindow window = new CowboyPreviewWindow(_foremanData);
                SingletonData<PopupManager>.Instance.ShowWindow(window);
            }
        }

        
        public static HiredNode CreateInstance()
        {
            return (HiredNode)UIPackage.CreateObject("CowboyPackUI", "HiredNode");
        }

        /// <summary>
        /// Children 0, 6 and 7 are not bound; the indices must match the UI package layout.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            logoStatus = GetControllerAt(0);
            checkedStatus = GetControllerAt(1);
            type = GetControllerAt(2);
            checkedBg = (GImage)(GetChildAt(1));
            cowboyNode = (GComponent)(GetChildAt(2));
            miningNode = (MiningLogoNode)(GetChildAt(3));
            foodNode = (FoodNode)(GetChildAt(4));
            saGraph = (GGraph)(GetChildAt(5));
            teamIndex = (GTextField)(GetChildAt(8));
            teamGroup = (GGroup)(GetChildAt(9));
            skillAni = GetTransitionAt(0);
        }
    }
}
