/*
 * Shows the heroes from a visited player's data in a popup. Assigning VisitData turns its
 * ForemanDatas dictionary into a list and sizes the hero list, so that ListItemRenderer fills each
 * cell, then shows the first hero. ReloadForeman puts a tick on the matching cell and fills the
 * detail panel with the avatar, name, equipment icons and attributes. Cell rendering depends on
 * the renderer assigned in OnInit and the list built in Reload, so the data is expected after
 * initialization.
 */
using System.Collections.Generic;
using FairyGUI;

/// <summary>
/// VisitHeroWindow.cs
///
/// 访问界面 武将弹窗
/// </summary>

public class VisitHeroWindow : PopupWindow<VisitUI.HeroInfoNode>
{
    private BaseUISource _uiSource;
    private ForemanData _foremanData;
    /// <summary>
    /// Values of the visit data's foreman dictionary, in the order the list cells use as indexes.
    /// </summary>
    private List<ForemanData> _foremanDatas;
    private VisitData _visitData;

    public VisitHeroWindow()
    {
        _uiSource = new BaseUISource(true, "VisitUI");
        AddUISource(_uiSource);
        PackageName = "VisitUI";
        ResourceName = "HeroInfoNode";
    }

    public VisitData VisitData
    {
        set
        {
            _visitData = value;
            // Every assignment rebuilds the list and resets the detail panel to the first hero.
            Reload();
        }

        get
        {
            return _visitData;
        }
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.heroList.itemRenderer = ListItemRenderer;
    }

    private void Reload()
    {
        _foremanDatas = DictionaryConvert.getValuesList(_visitData.ForemanDatas);
        // Setting numItems makes the list call ListItemRenderer for its items, so _foremanDatas
        // must be filled before this line.
        _mainNode.heroList.numItems = _foremanDatas.Count;

        // With no heroes, the detail panel is left as it was.
        if (_foremanDatas.Count > 0)
            ReloadForeman(_foremanDatas.objectValue(0));
    }

    public void ReloadForeman(ForemanData foremanData)
    {
        _foremanData = foremanData;

        // 刷新item状态
        foreach (var child in _mainNode.heroList.GetChildren())
        {
            VisitUI.HeroCellNode cellNode = child as VisitUI.HeroCellNode;
            EducationUI.BattlePrepareHeroCellHeroIconNode iconNode = cellNode.heroIconNode as EducationUI.BattlePrepareHeroCellHeroIconNode;
            // The cell whose ForemanData equals the shown hero under == gets the "show" tick page,
            // and every other cell is set to "hide".
            iconNode.tickStatus.selectedPage = _foremanData == cellNode.ForemanData ? "show" : "hide";
        }

        VisitUI.VisitEquipHeroNode heroNode = _mainNode.heroInfo;
        CommonUI.ForemanAvatarNode avatarNode = heroNode.avatar as CommonUI.ForemanAvatarNode;
        ArmorData armorData = VisitData.GetArmorInstanceData(_foremanData.ArmorInstanceId);
        WeaponData weaponData = VisitData.GetWeaponInstanceData(_foremanData.WeaponInstanceId);

        // 头像
        avatarNode.avatarIcon.url = _foremanData.FullHeadUrl;
        avatarNode.starNode.list.numItems = _foremanData.Grade;
        avatarNode.levelNode.text = _foremanData.Level.toString();

        // 名称
        heroNode.nameLabel.text = Common.LocalizedStringForKey(_foremanData.GetObjectData.Title, true);

        // 装备图标
        CommonUI.HeroWeaponIconNode weaponIconNode = heroNode.weaponIconNode as CommonUI.HeroWeaponIconNode;
        weaponIconNode.touchable = false;
        // With no weapon, the icon is reloaded with a null config and level 0. The armor icon
        // below follows the same rule.
        WeaponConfig weaponConfig = weaponData != null ? weaponData.Config as WeaponConfig : null;
        weaponIconNode.ReloadView(weaponConfig, weaponData != null ? weaponData.Level : 0, false);

        CommonUI.HeroArmorIconNode armorIconNode = heroNode.armorIconNode as CommonUI.HeroArmorIconNode;
        armorIconNode.touchable = false;
        ArmorConfig armorConfig = armorData != null ? armorData.Config as ArmorConfig : null;
        armorIconNode.ReloadView(armorConfig, armorData != null ? armorData.Level : 0, false);

        // 属性
        int damage = _foremanData.Config.Damage;
        int health = _foremanData.Config.Health;
        int bulletCount = _foremanData.Config.BulletCount;
        float fillTime = _foremanData.Config.FillTime;

        // Damage and health start from the hero's config values and are then adjusted by the
        // equipped weapon and armor. Bullet count and fill time come only from the config.
        if (weaponData != null)
            damage = weaponData.GetDamage(damage);

        if (armorData != null)
            health = armorData.GetHealth(health);

        CommonUI.AttributeNode damageNode = heroNode.damageNode as CommonUI.AttributeNode;
        CommonUI.AttributeNode healthNode = heroNode.healthNode as CommonUI.AttributeNode;
        CommonUI.AttributeNode bulletCountNode = heroNode.bulletCountNode as CommonUI.AttributeNode;
        CommonUI.AttributeNode bulletFillNode = heroNode.bulletFillNode as CommonUI.AttributeNode;

        damageNode.valueLabel.text = damage.toString();
        healthNode.valueLabel.text = health.toString();
        bulletCountNode.valueLabel.text = bulletCount.toString();
        // Fill time is shown with a localized seconds unit appended after a space.
        bulletFillNode.valueLabel.text = fillTime.toString() + " " + ConfigHandler<LocalizableDataHandler>.Instance.TimeUnitS;
    }

    private void ListItemRenderer(int index, GObject obj)
    {
        VisitUI.HeroCellNode cellNode = obj as VisitUI.HeroCellNode;
        cellNode.VisitData = _visitData;
        // Each cell receives the visit data, its hero by list index and a reference back to this
        // window.
        cellNode.ForemanData = _foremanDatas.objectValue(index);
        cellNode.heroWindow = this;
    }
}
