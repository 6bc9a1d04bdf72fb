/*
 * Keeps the display state for one product object in a mine: a fixed row of slots at preset x
 * positions, the production lines that feed that product, and their summed output. Lines are
 * registered through AddProductLineData and RemoveProductLineData, and ReloadProduct totals them.
 * The Reload methods then spread that total over the slots, gold by amount and other products one
 * item per slot in turn. CleanProductLineCount takes the collected amount out of the lines in list
 * order and records it for display.
 */
using System.Collections.Generic;
using UnityEngine;

public class MantoAnimationData
{
    /// <summary>
    /// X positions of the slots, all placed at y 360; gold uses the first list and other products
    /// the second. The node limit read in the constructor must not exceed the length of the chosen
    /// list.
    /// </summary>
    public static int[] goldPoints = { 805, 600, 885 };
    public static int[] orePoints = { 855, 975, 750, 698, 645, 490 };

    public List<ProductAnimationData> newProductAniDatas;
    public int currentProductIndex;

    public MantoAnimationData(string productObjectKey, MantoData mantoData)
    {
        this.productObjectKey = productObjectKey;
        productObjectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(this.productObjectKey);
        this.mantoData = mantoData;
        productAniDatas = new ExtendList<ProductAnimationData>();
        productLineDatas = new ExtendList<ProductLineData>();
        newProductAniDatas = new List<ProductAnimationData>();
        currentProductIndex = 0;
        productObjectKeyCount = new ObjectKeyCount(this.productObjectKey, 0L);
        // Gold means a resource object with Fid 1. This flag picks the positions and slot count
        // here and gates the gold-only steps of CleanProductLineCount.
        goldMining = productObjectData.Type == "resource" && productObjectData.Fid == 1;

        var points = goldMining ? goldPoints : orePoints;
        var nodeLimit = goldMining ? ConfigHandler<CommonDataHandler>.Instance.goldNodeLimit : ConfigHandler<CommonDataHandler>.Instance.oreNodeLimit;
        for (int i = 0; i < nodeLimit; i++)
        {
            var aniData = new ProductAnimationData();
            aniData.index = i;
            aniData.pos = new Vector2(points[i], 360f);
            productAniDatas.Add(aniData);
        }
    }

    #region Property
    public MantoData mantoData { get; private set; }
    public string productObjectKey { get; private set; }
    public ObjectConfig productObjectData { get; private set; }
    public ExtendList<ProductAnimationData> productAniDatas { get; private set; }
    public ExtendList<ProductLineData> productLineDatas { get; private set; }
    public long totalProductCount { get; private set; }
    public bool goldMining { get; private set; }
    public ObjectKeyCount productObjectKeyCount { get; private set; }

    public bool isMining
    {
        get
        {
            bool mining = false;
            if (productLineDatas.Count == 0) return mining;
            foreach (var lineData in productLineDatas)
            {
                if (lineData.IsMining)
                {
                    mining = true;
                    break;
                }
            }
            return mining;
        }
    }
    #endregion

    /// <summary>
    /// Duplicates are ignored, so a line is counted only once. Without reloadNow, totalProductCount
    /// keeps its old value until ReloadProduct runs.
    /// </summary>
    public void AddProductLineData(ProductLineData lineData, bool reloadNow = false)
    {
        if (productLineDatas.Contains(lineData)) return;
        productLineDatas.Add(lineData);
        if (reloadNow) ReloadProduct();
    }

    public void RemoveProductLineData(ProductLineData lineData, bool reloadNow = false)
    {
        if (!productLineDatas.Contains(lineData)) return;
        productLineDatas.Remove(lineData);
        if (reloadNow) ReloadProduct();
    }

    public long ReloadProduct()
    {
        if (productLineDatas.Count == 0)
        {
            totalProductCount = 0;
            return totalProductCount;
        }
        long total = 0;
        foreach (var lineData in productLineDatas.ToArray)
        {
            total += lineData.ProductCount;
        }
        totalProductCount = total;
        return totalProductCount;
    }

    public void ReloadAvgProduct()
    {
        foreach (var aniData in productAniDatas.ToArray)
        {
            aniData.count = 1;
        }
    }

    /// <summary>
    /// Hands out count slots in turn, each set to 1, and hands out none when no line is mining.
    /// With 3 slots, the cursor at 2 and count 2, slots 2 and 0 are chosen and the cursor ends at
    /// 1.
    /// </summary>
    public void ReloadNewProduct(int count)
    {
        newProductAniDatas.Clear();
        if (!isMining) return;
        for (int i = 0; i < count; i++)
        {
            if (currentProductIndex >= productAniDatas.Count) currentProductIndex = 0;
            var aniData = productAniDatas[currentProductIndex];
            aniData.count = 1;
            newProductAniDatas.Add(aniData);
            currentProductIndex++;
        }
    }

    /// <summary>
    /// Brings the sum of slot counts in line with totalProductCount. A shortfall goes wholly into
    /// the first empty slot, which is returned; when no slot is empty, the total is spread evenly
    /// instead. A surplus or an exact match is taken from the first non-empty slots, and null is
    /// returned.
    /// </summary>
    public ProductAnimationData ReloadGoldNewProduct()
    {
        long shown = 0;
        foreach (var aniData in productAniDatas.ToArray)
        {
            shown += aniData.count;
        }

        if (shown < totalProductCount)
        {
            var emptyData = productAniDatas.Find(x => x.count == 0);
            if (emptyData != null)
            {
                emptyData.count += totalProductCount - shown;
                return emptyData;
            }
        }
        else
        {
            long surplus = shown - totalProductCount;
            foreach (var aniData in productAniDatas.ToArray)
            {
                if (aniData.count <= 0) continue;
                // Removes the surplus front to back: counts [1,4] with surplus 3 empty the first
                // slot (remain 2) and leave the second slot at 2.
                long remain = Mathl.Max(0L, surplus - aniData.count);
                if (remain > 0)
                {
                    aniData.count = 0;
                    surplus = remain;
                }
                else
                {
                    aniData.count -= surplus;
                    surplus = 0;
                    break;
                }
            }
            return null;
        }
        return ReloadGoldAvgProduct();
    }

    public ProductAnimationData ReloadGoldAvgProduct()
    {
        // Integer split with the remainder going to the first slots. Total 7 over 3 slots gives
        // avg 2 and rest 1, so counts become [3,2,2] and slot 0 is returned; with no remainder the
        // last slot is returned.
        long avg = totalProductCount / productAniDatas.Count;
        long rest = totalProductCount - productAniDatas.Count * avg;
        long index = 0;
        foreach (var aniData in productAniDatas.ToArray)
        {
            aniData.count = avg + (index < rest ? 1 : 0);
            index++;
        }
        return productAniDatas[rest != 0 ? (int)(rest - 1) : productAniDatas.Count - 1];
    }

    /// <summary>
    /// The parameter shadows the property. Visible gold slots are read from this.productAniDatas
    /// and appended to the caller's list.
    /// </summary>
    public long CleanProductLineCount(long canCollectCount, List<ProductAnimationData> productAniDatas)
    {
        ReloadProduct();
        if (goldMining)
        {
            foreach (var aniData in this.productAniDatas.ToArray)
            {
                if (aniData.visible) productAniDatas.Add(aniData);
            }
        }

        // A total of 120 with room for 80 takes 80, leaves totalProductCount at 40, and draws the
        // 80 from the lines in list order.
        long remaining = Mathl.Min(totalProductCount, canCollectCount);
        totalProductCount -= remaining;
        long collectCount = remaining;
        foreach (var lineData in productLineDatas.ToArray)
        {
            if (remaining <= 0) break;
            long lineCount = Mathl.Min(remaining, lineData.ProductCount);
            lineData.Collect(lineCount);
            remaining -= lineCount;
        }
        // For gold, the shown amount is what GetFbFriendGoldBoostCount returns for the collected
        // count. The method still returns the unadjusted count.
        productObjectKeyCount.Count = goldMining ? DataHandler<FriendDataHandler>.Instance.GetFbFriendGoldBoostCount(collectCount) : collectCount;
        return collectCount;
    }
}
