namespace GameDefine
{
    /// <summary>
    /// Storage kinds WestShopDataHandler checks before a purchase; the values are StorageType's keys.
    /// </summary>
    public class ObjectItemHeightType
    {
        public const string STORAGE_ARMOR = StorageType.armor;
        public const string STORAGE_WEAPON = StorageType.weapon;
        public const string STORAGE_OBJECT = StorageType.product;
    }
}
