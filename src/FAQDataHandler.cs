/*
 * Loads the FAQ table from protobuf bytes and keeps its superclass entries as a list sorted by
 * their Order field. Subclass entries are looked up by a numeric id, which is converted to the
 * string key the table map uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLib.NotificationCenter;
using GameHTTP;

public sealed class FAQDataHandler : ConfigHandler<FAQDataHandler>
{
    #region defines

	public const int FAQGotoCowboyGetId = 5;
	public const int FAQGotoFoodGetId = 8;

    #endregion

    #region fields

	private FaqConfigRoot _configRoot;

    public List<SuperclassConfig> SuperclassList;

    #endregion

    #region frame event

    protected override void OnInit()
    {
        isProtobuf = true;

        _configRelativeURL = "faq.bytes";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _configRoot = FaqConfigRoot.Parser.ParseFrom(textAsset.bytes);
        SuperclassList = MapFieldConvert.getValuesList<string, SuperclassConfig>(_configRoot.Config.Superclass);
		// Sorts ascending by Order, so orders 3, 1, 2 become 1, 2, 3. List.Sort is not stable, so
		// entries with equal Order may swap places.
		SuperclassList.Sort((x, y) => {
            return x.Order.CompareTo(y.Order);
        });
    }

    public SubclassConfig GetSubclassConfig(int id)
    {
		string key = ObjectConvert.toString(id);
        return MapFieldConvert.objectValue<string, SubclassConfig>(_configRoot.Config.Subclass, key, null);
    }

    #endregion
}
