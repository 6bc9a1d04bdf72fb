using UnityEngine;

/// <summary>
/// The hand half of the generated message ObjectConfig (src/ObjectConfig.g.cs): the full paths of
/// its pictures, and the player's own instance of the object (a resource, ore, material, complex,
/// food or speed-up prop), looked up by Type and Fid on first use and kept until CleanCache.
/// </summary>
public sealed partial class ObjectConfig
{
    private IObject _inst;

    public string FullUrl
    {
        get { return SingletonData<FileUtils>.Instance.GetFullPath(Url); }
    }

    /// <summary>Null when the object has no showcase picture; callers then use FullUrl.</summary>
    public string FullShowUrl
    {
        get { return string.IsNullOrEmpty(ShowUrl) ? null : SingletonData<FileUtils>.Instance.GetFullPath(ShowUrl); }
    }

    public IObject Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = FindInst();
            }
            return _inst;
        }
    }

    /// <summary>The instance as a counted object; null for an object the player holds no count of.</summary>
    public IObjectCount numerableInst
    {
        get { return Inst as IObjectCount; }
    }

    /// <summary>Forgets the instance, so the next Inst finds the one the reloaded user data holds.</summary>
    public void CleanCache()
    {
        _inst = null;
    }

    private IObject FindInst()
    {
        switch (Type)
        {
            case ObjectDataHandler.ObjectTypeResource:
                return DataHandler<ResourceDataHandler>.Instance.GetCacheData(Fid);
            case ObjectDataHandler.ObjectTypeOre:
                return DataHandler<OreDataHandler>.Instance.GetCacheData(Fid);
            case ObjectDataHandler.ObjectTypeMaterial:
                return DataHandler<MaterialDataHandler>.Instance.GetCacheData(Fid);
            case ObjectDataHandler.ObjectTypeComplex:
                return DataHandler<ComplexDataHandler>.Instance.GetCacheData(Fid);
            case ObjectDataHandler.ObjectTypeFood:
                return DataHandler<FoodDataHandler>.Instance.GetCacheData(Fid);
            case ObjectDataHandler.ObjectTypeSpeedUpProps:
                return DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheData(Fid);
        }
        Debug.LogError("ObjectConfig " + Key + ": no instance for type " + Type);
        return null;
    }
}
