using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;

internal abstract class StringTable {
    protected StringTable() {
    }

    public static readonly EncodedText Label001 = new EncodedText(StringResources.LookupString(1473));
    public static readonly EncodedText Label002 = new EncodedText(StringResources.LookupString(1370));
    public static readonly EncodedText Label003 = new EncodedText(StringResources.LookupString(1320));
    public static readonly EncodedText Label004 = new EncodedText(StringResources.LookupString(1282));
    public static readonly EncodedText Label005 = new EncodedText(StringResources.LookupString(1380));
    public static readonly EncodedText Label006 = new EncodedText(StringResources.LookupString(1406));
    public static readonly EncodedText Label007 = new EncodedText(StringResources.LookupString(1356));
    public static readonly EncodedText Label008 = new EncodedText(StringResources.LookupString(1415));
    public static readonly EncodedText Label009 = new EncodedText((string.Concat(Label008, StringResources.LookupString(1429))));
    public static readonly EncodedText Label010 = new EncodedText((string.Concat(Label008, StringResources.LookupString(1426))));
    public static readonly EncodedText Label011 = new EncodedText((string.Concat(Label008, StringResources.LookupString(1503))));
    public static readonly EncodedText Label012 = new EncodedText((string.Concat(Label008, StringResources.LookupString(1497))));
    public static readonly EncodedText Label013 = new EncodedText(StringResources.LookupString(1248));
    public static readonly EncodedText Label014 = new EncodedText((string.Concat(Label013, StringResources.LookupString(1234))));
    public static readonly EncodedText Label015 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1429))));
    public static readonly EncodedText Label016 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1426))));
    public static readonly EncodedText Label017 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1503))));
    public static readonly EncodedText Label018 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1497))));
    public static readonly EncodedText Label019 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1500))));
    public static readonly EncodedText Label020 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1456))));
    public static readonly EncodedText Label021 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1466))));
    public static readonly EncodedText Label022 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1469))));
    public static readonly EncodedText Label023 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1439))));
    public static readonly EncodedText Label024 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1436))));
    public static readonly EncodedText Label025 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1432))));
    public static readonly EncodedText Label026 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1308))));
    public static readonly EncodedText Label027 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1304))));
    public static readonly EncodedText Label028 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1252))));
    public static readonly EncodedText Label029 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1161))));
    public static readonly EncodedText Label030 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1446))));
    public static readonly EncodedText Label031 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1173))));
    public static readonly EncodedText Label032 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1264))));
    public static readonly EncodedText Label033 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1276))));
    public static readonly EncodedText Label034 = new EncodedText((string.Concat(Label014, StringResources.LookupString(1272))));
    public static readonly EncodedText Label035 = new EncodedText((string.Concat(Label013, StringResources.LookupString(1429))));
    public static readonly EncodedText Label036 = new EncodedText((string.Concat(Label035, StringResources.LookupString(1429))));
    public static readonly EncodedText Label037 = new EncodedText((string.Concat(Label035, StringResources.LookupString(1426))));
    public static readonly EncodedText Label038 = new EncodedText((string.Concat(Label035, StringResources.LookupString(1503))));
    public static readonly EncodedText Label039 = new EncodedText((string.Concat(Label035, StringResources.LookupString(1497))));
    public static readonly EncodedText Label040 = new EncodedText((string.Concat(Label035, StringResources.LookupString(1500))));
    public static readonly EncodedText Label041 = new EncodedText((string.Concat(Label035, StringResources.LookupString(1456))));
    public static readonly EncodedText Label042 = new EncodedText((string.Concat(Label035, StringResources.LookupString(1466))));
    public static readonly EncodedText Label043 = new EncodedText(StringResources.LookupString(1220));
    public static readonly EncodedText Label044 = new EncodedText(StringResources.LookupString(1247));
    public static readonly EncodedText Label045 = new EncodedText(StringResources.LookupString(1197));
    public static readonly EncodedText Label046 = new EncodedText((string.Concat(Label045, StringResources.LookupString(1426))));
    public static readonly EncodedText Label047 = new EncodedText((string.Concat(Label045, StringResources.LookupString(1503))));
    public static readonly EncodedText Label048 = new EncodedText((string.Concat(Label045, StringResources.LookupString(1446))));
    public static readonly EncodedText Label049 = new EncodedText(StringResources.LookupString(1442));
    public static readonly EncodedText Label050 = new EncodedText(StringResources.LookupString(1209));
    public static readonly EncodedText Label051 = new EncodedText((string.Concat(Label050, StringResources.LookupString(1429))));
    public static readonly EncodedText Label052 = new EncodedText((string.Concat(Label050, StringResources.LookupString(1426))));
    public static readonly EncodedText Label053 = new EncodedText((string.Concat(Label050, StringResources.LookupString(1503))));
    public static readonly EncodedText Label054 = new EncodedText((string.Concat(Label050, StringResources.LookupString(1497))));
    public static readonly EncodedText Label055 = new EncodedText((string.Concat(Label050, StringResources.LookupString(1500))));
    public static readonly EncodedText Label056 = new EncodedText((string.Concat(Label050, StringResources.LookupString(1456))));
    public static readonly EncodedText Label057 = new EncodedText((string.Concat(Label050, StringResources.LookupString(1466))));
    public static readonly EncodedText Label058 = new EncodedText((string.Concat(Label050, StringResources.LookupString(1469))));
}
