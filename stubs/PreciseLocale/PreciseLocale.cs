// Replacement for the Precise Locale plug-in: language, region and currency from System.Globalization.
using System;
using System.Globalization;

public static class PreciseLocale {
    // The invariant culture (no locale set, e.g. LANG=C) reads as a device left at en-US.
    static CultureInfo Culture { get { var c = CultureInfo.CurrentCulture; return c.Name == "" ? new CultureInfo("en-US") : c; } }
    static RegionInfo Region {
        get { try { return new RegionInfo(Culture.Name); } catch (ArgumentException) { return RegionInfo.CurrentRegion; } }
    }
    public static string GetLanguage() { return Culture.TwoLetterISOLanguageName; }
    public static string GetRegion() { return Region.TwoLetterISORegionName; }
    public static string GetLanguageID() { return GetLanguage() + "_" + GetRegion(); }
    public static string GetCurrencyCode() { return Region.ISOCurrencySymbol; }
    public static string GetCurrencySymbol() { return Region.CurrencySymbol; }
}
