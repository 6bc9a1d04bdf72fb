using System;
using System.Collections.Generic;
using System.IO;
using GameLib.NotificationCenter;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the maker's library that the jobs rest on: reading parsed JSON through the
/// dictionary and list converters, the notification centre, the time formats, the JSON round
/// trip and the config handlers' load path. In the engine's collection, because the load path
/// tests put files where the game's loading reads them.
/// </summary>
[Collection("EngineHost")]
public class MakerLibTests
{
    #region dictionary and list conversions

    [Fact]
    public void DictionaryReadersConvertJsonValuesAndFallBackToTheDefault()
    {
        var dict = JsonParse.DeserializeObject<Dictionary<string, object>>(
            "{\"i\": 12, \"f\": 1.5, \"s\": \"7\", \"b\": true, \"t\": \"true\", \"n\": null, \"d\": {\"x\": 1}}");

        // A string holding a number converts ("7" gives 7), and 1.5 rounds to 2. A missing key or
        // a dictionary gives the default.
        Assert.Equal(12, dict.intValue("i"));
        Assert.Equal(7, dict.intValue("s"));
        Assert.Equal(2, dict.intValue("f"));
        Assert.Equal(3, dict.intValue("missing", 3));
        Assert.Equal(4, dict.intValue("d", 4));
        Assert.Equal(12L, dict.longValue("i"));
        Assert.Equal(1.5f, dict.floatValue("f"));
        Assert.True(dict.boolValue("b"));
        Assert.True(dict.boolValue("t"));
        // The number 12 reads as true, as does the string "true".
        Assert.True(dict.boolValue("i"));
        Assert.False(dict.boolValue("missing"));
        Assert.Equal("12", dict.stringValue("i"));
        // A null value falls back to the default, as a missing key does.
        Assert.Equal("def", dict.stringValue("n", "def"));
        // A value of the wrong kind gives null rather than throwing.
        Assert.Null(dict.dictionaryValue("i"));
        Assert.Null(dict.listValue("d"));

        Dictionary<string, object> none = null;
        // A null dictionary reads as empty: readers give the default and isEmpty is true.
        Assert.Equal(5, none.intValue("i", 5));
        Assert.True(none.isEmpty());
        Assert.Null(none.dictionaryValue("d"));

        var byId = new Dictionary<int, string> { { 1, "one" } };
        // objectValue works on any key type.
        Assert.Equal("one", byId.objectValue(1));
        Assert.Equal("none", byId.objectValue(2, "none"));
    }

    [Fact]
    public void NestedReadersHandOutTheLiveObjectsAndTypedListsConvertItems()
    {
        var dict = JsonParse.DeserializeObject<Dictionary<string, object>>("{\"main\": {\"a\": 1}, \"ids\": [1, 2, 3]}");

        // dictionaryValue and listValue return the stored objects, not copies, so writes through
        // them change dict.
        dict.dictionaryValue("main")["b"] = 2;
        dict.listValue("ids").Add(4L);

        Assert.Equal(2, dict.dictionaryValue("main").intValue("b"));
        // The longs the parser gives convert to int. A list with an item that won't convert gives
        // null as a whole.
        Assert.Equal(new List<int> { 1, 2, 3, 4 }, dict.listValue<int>("ids"));
        Assert.Equal(new List<int> { 1, 2, 3, 4 }, dict["ids"].toList<int>());
        Assert.Null(new List<object> { "x" }.toList<int>());
    }

    [Fact]
    public void MergeFilterAndCopiesKeepTheirOwnEntries()
    {
        var target = new Dictionary<string, object> { { "a", 1 }, { "b", 2 } };
        // Source entries overwrite: b becomes 20, c is added and a stays.
        target.addEntriesFromDictionary(new Dictionary<string, object> { { "b", 20 }, { "c", 30 } });
        Assert.Equal(new[] { 1, 20, 30 }, new[] { target.intValue("a"), target.intValue("b"), target.intValue("c") });

        // A filter entry of a with a null value removes a.
        DictionaryConvert.filterBy(target, new Dictionary<string, object> { { "a", null } });
        Assert.False(target.containsKey("a"));

        var nested = new Dictionary<string, object> { { "list", new List<object> { new Dictionary<string, object> { { "x", 1 } } } } };
        // deepCopy copies nested lists and dictionaries, so writing to it leaves the original at
        // 1. copy shares the nested list.
        var deep = nested.deepCopy();
        var shallow = DictionaryConvert.copy(nested);
        ((Dictionary<string, object>)deep.listValue("list")[0])["x"] = 9;
        Assert.Equal(1, nested.listValue("list").dictionaryValue(0).intValue("x"));
        Assert.Same(nested["list"], shallow["list"]);
    }

    [Fact]
    public void ListReadersGiveTheDefaultOutOfRange()
    {
        var list = JsonParse.DeserializeObject<List<object>>("[5, \"six\", {\"k\": 1}]");

        Assert.Equal(5, list.intValue(0));
        // "six" is not a number, so the default -1 comes back.
        Assert.Equal(-1, list.intValue(1, -1));
        Assert.Equal("six", list.stringValue(1));
        Assert.Equal(1, list.dictionaryValue(2).intValue("k"));
        Assert.Null(list.dictionaryValue(0));
        // Indexes past either end, 7 and -1 alike, give the default.
        Assert.Equal("none", list.objectValue(7, "none"));
        Assert.Equal("none", list.objectValue(-1, "none"));
        Assert.True(new List<object>().isEmpty());
    }

    [Fact]
    public void ObjectReadersRoundAndShortenNumbers()
    {
        // Numbers round to the nearest: 7.6 gives 8 and 7.4 gives 7. Null gives 0, and a
        // non-numeric string gives the default passed in.
        Assert.Equal(8, 7.6.toInt());
        Assert.Equal(7L, 7.4.toLong());
        Assert.Equal(0, ((object)null).toInt());
        Assert.Equal(9, "x".toInt(9));
        Assert.True(((object)null).isNull());
        // 999 stays as it is. Larger numbers shorten with at most two decimals: 12345 is 12.34K
        // and 1500000 is 1.5M.
        Assert.Equal("999", 999.toMPString());
        Assert.Equal("12.34K", 12345.toMPString());
        Assert.Equal("1.5M", 1500000L.toMPString());
    }

    #endregion

    #region notification centre

    [Fact]
    public void PostCallsEveryListenerInRegisterOrderWithSourceAndUserInfo()
    {
        var center = new NotificationCenter();
        var calls = new List<string>();
        object owner = new object();
        object source = new object();
        // Listeners run in the order they registered, and a listener on another name is not
        // called.
        center.Register("Reload", owner, msg => calls.Add("first " + msg.UserInfo + " " + (msg.Source == source)));
        center.Register("Reload", owner, msg => calls.Add("second"));
        center.Register("Other", owner, msg => calls.Add("other"));

        // Source and user info reach the message. A post nobody listens for does nothing.
        center.Post("Reload", source, 5);
        center.Post("Nobody");

        Assert.Equal(new List<string> { "first 5 True", "second" }, calls);
    }

    [Fact]
    public void RemoveRegisterTakesOffByOwnerByNameAndByDelegate()
    {
        var center = new NotificationCenter();
        var calls = new List<string>();
        object a = new object();
        object b = new object();
        NotificationDelegate aFirst = msg => calls.Add("a1");
        NotificationDelegate aSecond = msg => calls.Add("a2");
        center.Register("N", a, aFirst);
        center.Register("N", a, aSecond);
        center.Register("N", b, msg => calls.Add("b"));
        center.Register("M", b, msg => calls.Add("bm"));

        // Taking off one delegate leaves the owner's other listener on N.
        center.RemoveRegister("N", a, aFirst);
        center.Post("N");
        Assert.Equal(new List<string> { "a2", "b" }, calls);

        calls.Clear();
        // By name and owner: b leaves N but keeps M.
        center.RemoveRegister("N", b);
        center.Post("N");
        center.Post("M");
        Assert.Equal(new List<string> { "a2", "bm" }, calls);

        calls.Clear();
        // By owner alone: every name.
        center.RemoveRegister(a);
        center.RemoveRegister(b);
        center.Post("N");
        center.Post("M");
        Assert.Empty(calls);
    }

    [Fact]
    public void ListenerRemovedDuringAPostIsSkippedAndClearEndsEverything()
    {
        var center = new NotificationCenter();
        var calls = new List<string>();
        object first = new object();
        object second = new object();
        // A listener taken off during a post is skipped within that same post.
        center.Register("N", first, msg => { calls.Add("first"); center.RemoveRegister(second); });
        center.Register("N", second, msg => calls.Add("second"));

        center.Post("N");
        Assert.Equal(new List<string> { "first" }, calls);

        // Clear drops every listener.
        center.Clear();
        center.Post("N");
        Assert.Single(calls);
    }

    [Fact]
    public void PostedMessageIsRecycledUnlessThePosterKeepsIt()
    {
        var center = new NotificationCenter();
        NotificationMessage kept = null;
        center.Register("N", this, msg => kept = msg);

        // By default the message is recycled after the post and its UserInfo cleared, so a
        // listener that keeps it sees null.
        center.Post("N", null, "payload");
        Assert.Null(kept.UserInfo);

        // False as the last argument leaves the message as it was posted.
        center.Post("N", null, "payload", false);
        Assert.Equal("payload", kept.UserInfo);
    }

    [Fact]
    public void BattleCentreIsSeparateFromDefault()
    {
        int calls = 0;
        object owner = new object();
        // The name is unique because Default is shared across tests. The owner is taken off before
        // the end.
        NotificationCenter.Default.Register("MakerLibTests.Battle", owner, msg => calls++);

        // A post to Battle never reaches Default's listeners.
        NotificationCenter.Battle.Post("MakerLibTests.Battle");
        Assert.Equal(0, calls);

        NotificationCenter.Default.Post("MakerLibTests.Battle");
        NotificationCenter.Default.RemoveRegister(owner);
        NotificationCenter.Default.Post("MakerLibTests.Battle");
        Assert.Equal(1, calls);
    }

    #endregion

    #region date-time formats

    [Fact]
    public void NormalFormatShowsUnitCountUnitsFromTheLargestReached()
    {
        DateTimeFormatter two = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
        DateTimeFormatter three = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
        DateTimeFormatter one = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 1);

        // Two units from the largest reached. 3725 s is 1h 2m 5s, shown as 1h 2m, and 90061 s is
        // 1d 1h 1m 1s, shown as 1d 1h.
        Assert.Equal("1h 2m", two.GetFormatString(3725));
        Assert.Equal("1d 1h", two.GetFormatString(90061));
        Assert.Equal("1d 1h 1m", three.GetFormatString(90061));
        // Fractions are cut off: 59.9 shows 59s. A negative time shows 0s.
        Assert.Equal("59s", two.GetFormatString(59.9f));
        Assert.Equal("0s", two.GetFormatString(-5));
        // Auto goes no higher than days, so 15 days show as 15d, not in weeks.
        Assert.Equal("15d", one.GetFormatString(15 * 86400 + 7));
        // Default formats as Auto, Normal and two units do.
        Assert.Equal(two.GetFormatString(3725), DateTimeFormatter.Default.GetFormatString(3725));

        two.Dispose();
        three.Dispose();
        one.Dispose();
    }

    [Fact]
    public void ColonAndSpaceFormatsAndTheFormatString()
    {
        DateTimeFormatter colon = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Hour, DateTimeFormatType.Colon, 3);
        DateTimeFormatter space = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Week, DateTimeFormatType.Space, 1);

        // With Hour as the largest unit, days fold into hours, so 90061 s is 25:01:01. Every field
        // has two digits: 9 s is 00:00:09.
        Assert.Equal("25:01:01", colon.GetFormatString(90061));
        Assert.Equal("00:00:09", colon.GetFormatString(9));
        // Space spells units out, plural above one. With one unit, 2 weeks 1 hour shows 2 weeks,
        // and under a week days are used.
        Assert.Equal("1 week", space.GetFormatString(604800));
        Assert.Equal("2 weeks", space.GetFormatString(2 * 604800 + 3600));
        Assert.Equal("3 days", space.GetFormatString(3 * 86400));

        // {0} in FormatString takes the formatted time.
        space.FormatString = "{0} AGO";
        Assert.Equal("1 day AGO", space.GetFormatString(86400));

        space.Dispose();
        colon.Dispose();
        // A formatter made after Dispose with the same settings does not keep the FormatString set
        // before.
        DateTimeFormatter reused = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Week, DateTimeFormatType.Space, 1);
        Assert.Equal("1 day", reused.GetFormatString(86400));
        reused.Dispose();
    }

    #endregion

    #region JSON

    [Fact]
    public void JsonRoundTripKeepsNestedDictionariesListsAndNumberKinds()
    {
        var data = new Dictionary<string, object>
        {
            { "id", 7 },
            { "rate", 0.25 },
            { "name", "Jesse" },
            { "ok", true },
            { "none", null },
            { "user", new Dictionary<string, object> { { "level", 3 }, { "tags", new List<object> { "a", 2, new Dictionary<string, object> { { "deep", 1.5 } } } } } },
        };

        var back = JsonParse.DeserializeObject<Dictionary<string, object>>(JsonParse.SerializeObject(data));

        // Whole numbers come back as long and fractions as double, whatever type went in. Nested
        // objects come back as Dictionary<string, object> and List<object>.
        Assert.IsType<long>(back["id"]);
        Assert.IsType<double>(back["rate"]);
        Assert.Equal("Jesse", back["name"]);
        Assert.Equal(true, back["ok"]);
        Assert.Null(back["none"]);
        var user = Assert.IsType<Dictionary<string, object>>(back["user"]);
        var tags = Assert.IsType<List<object>>(user["tags"]);
        Assert.Equal(new object[] { "a", 2L }, tags.GetRange(0, 2).ToArray());
        Assert.Equal(1.5, Assert.IsType<Dictionary<string, object>>(tags[2])["deep"]);
        Assert.Equal(new List<int> { 1, 2 }, JsonParse.DeserializeObject<List<int>>("[1, 2]"));
        // Empty text gives null rather than throwing.
        Assert.Null(JsonParse.DeserializeObject<Dictionary<string, object>>(""));
    }

    #endregion

    #region config handler load path

    /// <summary>
    /// The test's own handler, so the load-path test changes no game handler's file or URL.
    /// </summary>
    public sealed class MakerLibTestConfigHandler : ConfigHandler<MakerLibTestConfigHandler>
    {
        public const string FileName = "makerlib-tests-config.json";

        protected override void OnInit()
        {
            _configRelativeURL = FileName;
        }

        public Dictionary<string, object> Config
        {
            get { return _config; }
        }

        public void SetURL(string url)
        {
            _configRelativeURL = url;
        }
    }

    private static string WriteDataFile(string name, string text)
    {
        string path = Path.Combine(Application.persistentDataPath, name);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void ConfigHandlerLoadsItsJsonFileSyncOrAsyncAndMarksAMissingFileLoaded()
    {
        string path = WriteDataFile(MakerLibTestConfigHandler.FileName, "{\"config\": {\"limit\": 3}}");
        MakerLibTestConfigHandler handler = MakerLibTestConfigHandler.Instance;
        try
        {
            // Read as JSON, not protobuf.
            handler.isProtobuf = false;
            handler.SetURL(MakerLibTestConfigHandler.FileName);
            handler.loadAsync = true;
            // Even with loadAsync on, the config is loaded by the time LoadConfig returns here.
            handler.LoadConfig();
            Assert.True(handler.configLoaded);
            Assert.Equal(3, handler.Config.dictionaryValue("config").intValue("limit"));

            handler.loadAsync = false;
            // A second LoadConfig reads the file again and replaces the config.
            File.WriteAllText(path, "{\"config\": {\"limit\": 4}}");
            handler.LoadConfig();
            Assert.Equal(4, handler.Config.dictionaryValue("config").intValue("limit"));

            // A missing file still marks the handler loaded and keeps the previous config.
            handler.SetURL("makerlib-tests-missing.json");
            handler.LoadConfig();
            Assert.True(handler.configLoaded);
            Assert.Equal(4, handler.Config.dictionaryValue("config").intValue("limit"));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void ModuleManagerResolvesTheHandlersAndModulesOfModuleJson()
    {
        // The handler is listed twice. It is registered once, under its name, as the same
        // Instance.
        string path = WriteDataFile("module.json",
            "{\"handler\": [\"ServerConfigDataHandler\", \"ServerConfigDataHandler\"], \"config\": {\"client\": [\"userDefaults\"], \"import\": []}}");
        try
        {
            ModuleManager.Instance.LoadConfig();

            Assert.True(ModuleManager.Instance.configLoaded);
            Assert.Single(ModuleManager.Instance.configHandlers);
            Assert.Same(ServerConfigDataHandler.Instance, ModuleManager.Instance.configHandlers["ServerConfigDataHandler"]);
            // Modules under client count as client modules. Import is empty.
            Assert.True(ModuleManager.Instance.IsClientModule("userDefaults"));
            Assert.False(ModuleManager.Instance.IsImportModule("userDefaults"));
        }
        finally
        {
            File.Delete(path);
        }
    }

    #endregion
}
