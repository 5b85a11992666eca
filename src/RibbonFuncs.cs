using System;
using System.Collections.Generic;

using Teigha.ApplicationServices.Core;
using Teigha.Ribbon;

namespace WeldaVia.Ribbon
{
  /// <summary>
  /// Ribbon Schnittstellen
  /// </summary>
  /// <remarks>Nur in AutoCAD implementiert</remarks>
  public class RibbonFuncs
  {
    #region Fields 
    /// <summary>
    /// Nächste freie Ribbon-Nummer
    /// </summary>
    private static ulong iNextNum = 1;
    /// <summary>
    /// Dictionary für die Zuordnung von Ribbon-Nummer zu Ribbon-Name
    /// </summary>
    private static readonly Dictionary<ulong, string> _ribbonNums =
      new Dictionary<ulong, string>();
    /// <summary>
    /// Liste der gesperrten ausgeblendeten Ribbons
    /// </summary>
    private static List<string> aRibbons;
    #endregion Fields
    #region static Methods 

    /// <summary>
    /// Meldung in der Befehlszeile ausgeben
    /// </summary>
    public static void ShowMess(string mess)
    {
      string sMess = "NETlib Log: " + mess;
      var ed = Application.DocumentManager.MdiActiveDocument.Editor;
      // The newline is written first so the message starts on its own command line row.
      ed.WriteMessage("\n");
      ed.WriteMessage(sMess);
    }
    /// <summary>
    /// Ribbon Control ermitteln
    /// </summary>
    public static RibbonControl GetRibbonControl()
    {
      try
      {
        // A fresh control has no tabs, so callers then find nothing instead of getting null; null
        // is returned only when the lookup throws.
        return RibbonServices.RibbonPaletteSet.RibbonControl
          ?? new RibbonControl();
      }
      catch (Exception)
      {
        ShowMess("zenmezoTools Ribbon: es konnte kein Ribbon gefunden werden.");
        return null;
      }
    }
    /// <summary>
    /// Unsichtbare Ribbon Namen kennenlernen, um evtl. gesperrte Ribbons
    /// wieder unsichtbar zu machen
    /// </summary>
    public static void BeginRibbonLockInvisible()
    {
      // The list is replaced before the control check, so after this call it is empty rather than
      // stale when no ribbon exists.
      aRibbons = new List<string>();
      RibbonControl ribbonControl = GetRibbonControl();
      if (ribbonControl == null) return;
      try
      {
        //unsichtbare Ribbons merken
        foreach (RibbonTab tab in ribbonControl.Tabs) {
          if (!tab.IsVisible) {
            string sName = tab.Name;
            // Tabs without a name are keyed by their title. EndRibbonLockInvisible must use the
            // same fallback, or its lookups would miss.
            if (string.IsNullOrEmpty(sName)) sName = tab.Title;
            if (!string.IsNullOrEmpty(sName))
              aRibbons.Add(sName);
          }
        }
      }
      catch (Exception)
      {
        ShowMess("zenmezoTools Ribbon: Sichtbarkeit konnte nicht gesperrt werden.");
      }
    }
    /// <summary>
    /// Ausgeblendete Ribbons wieder unsichtbar machen
    /// </summary>
    /// <remarks>
    /// Ausgeblendete Ribbons sind in der Liste aRibbons enthalten
    /// </remarks>
    public static void EndRibbonLockInvisible()
    {
      RibbonControl ribbonControl = GetRibbonControl();
      if (ribbonControl == null) return;
      try
      {
        foreach (RibbonTab tab in ribbonControl.Tabs) {
        string sName = tab.Name;
        if (string.IsNullOrEmpty(sName)) sName = tab.Title;
        if (!string.IsNullOrEmpty(sName))
        {
          // This only hides tabs recorded as invisible at Begin. Other tabs are left alone, and no
          // tab is ever made visible here.
          if (aRibbons.Contains(sName) && tab.IsVisible)
            tab.IsVisible = false;
        }
        }
      }
      catch (Exception)
      {
        ShowMess("zenmezoTools Ribbon: Sichtbarkeit konnte nicht entsperrt werden.");
      }
    }

    /// <summary>
    /// Liste aller Ribbon-Tabs ermitteln
    /// </summary>
    public static List<string> GetRibbonTabTitles()
    {
      RibbonControl ribbonControl = GetRibbonControl();
      if (ribbonControl == null) return null;

      RibbonTabCollection tabs = ribbonControl.Tabs;
      // There is one entry per tab in tab order, and titles are not deduplicated. There is no try
      // block here, so exceptions reach the caller.
      List<string> aTitles = new List<string>();

      foreach (RibbonTab tab in tabs)
        aTitles.Add(tab.Title);
      return aTitles;
    }
    /// <summary>
    /// Ribbon anhand von Name oder Titel ermitteln
    /// </summary>
    public static RibbonTab GetRibbonTab(string sName)
    {
      RibbonControl ribbonControl = GetRibbonControl();
      if (ribbonControl == null) return null;

      try {
      RibbonTabCollection tabs = ribbonControl.Tabs;
      foreach (RibbonTab tab in tabs) {
        // The first tab whose name or title matches wins, in collection order, so a title equal to
        // another tab's name can shadow that tab.
        if (tab.Name == sName || tab.Title == sName) return tab;
      }
        return null;
      }
      catch (Exception)
      {
        ShowMess("zenmezoTools Ribbon " + sName + ": konnte nicht gefunden werden.");
        return null;
      }
    }

    /// <summary>
    /// Sichtbarkeit von einem Ribbon zu ermitteln
    /// </summary>
    public static bool IsRibbonVisible(string sName)
    {
      bool val = false;
      if (GetRibbonControl() == null) return val;

      RibbonTab tab = GetRibbonTab(sName);
      // False is returned both for a hidden tab and for an unknown name.
      if (tab == null) return val;

      try
      {
        val = tab.IsVisible;
      }
      catch (Exception)
      {
        ShowMess("zenmezoTools Ribbon " + sName + ": Sichtbarkeit konnte nicht ermittelt werden.");
      }
      return val;
    }

    /// <summary>
    /// Ribbon im zenmezoTools-internen Ribbon-DIctionary anmelden
    /// und die lfd. Ribbon-Nummer zurückgeben.
    /// </summary>
    public static bool GetRibbon(string sName, out ulong iNum)
    {
      bool bResult = false;
      // Numbering starts at 1, so 0 is never assigned; iNum 0 together with false marks failure.
      iNum = 0;
      try
      {
        RibbonTab tab = GetRibbonTab(sName);
        if (tab == null) //unbekannt im aktuellen AutoCAD, Reziprokes dazu löschen
        {
          // Numbers are never reused. Removing a mapping leaves iNextNum unchanged, so a name
          // seen again later gets a new, higher number.
          for (ulong i = 0; i < iNextNum; i++)
          {
            if (_ribbonNums.TryGetValue(i, out string key))
            {
              if (sName == key) //Zuordnung def vorhanden, jetzt löschen
              {
                _ribbonNums.Remove(i);
                break;
              }
            }
          }
          return bResult;
        }

        // This stops before iNextNum++ could wrap to 0, so ulong.MaxValue itself is never handed
        // out and the call fails with iNum 0.
        if (iNextNum == ulong.MaxValue) return bResult; //keine freien Nummern

        //Ribbon ist im aktuellen User-AutoCAD bekannt, zugriff definieren
        //existiert bereits eine Definition?
        for (ulong i = 0; i < iNextNum; i++)
        {
          if (_ribbonNums.TryGetValue(i, out string key))
          {
            if (sName == key) //Zuordnung def vorhanden
            {
              iNum = i; //min eine Def vorhanden, evtl mehrfach, egal
              bResult = true;
              return bResult;
            }
          }
        }
        //Zuordnung def in 1. freie Nummer eintragen
        _ribbonNums.Add(iNextNum, sName);
        iNum = iNextNum;
        iNextNum++;
        bResult = true;
      }
      catch (Exception)
      {
        ShowMess("zenmezoTools Ribbon " + sName + ": Ribbon konnte nicht ermittelt werden.");
      }
      return bResult;
    }

    /// <summary>
    /// Sichtbarkeit von einem per lfd. Ribbon-Nummer zu ermittelten 
    /// Ribbon-Namen zu setzen.
    /// </summary>
    public static void SetRibbonVisible(ulong iId, bool bVisible)
    {
      if (GetRibbonControl() == null) return;
      // Unregistered numbers are ignored without a message; only GetRibbon registers or removes
      // them.
      if (!_ribbonNums.TryGetValue(iId, out string sName)) return;
      RibbonTab tab = GetRibbonTab(sName);
      if (tab == null) return;

      try
      {
        // The property is written only when the state actually changes.
        if (tab.IsVisible != bVisible) tab.IsVisible = bVisible;
      }
      catch (Exception)
      {
        ShowMess("zenmezoTools Ribbon " + sName + ": Sichtbarkeit konnte nicht gesetzt werden.");
      }
    }

    /// <summary>
    /// Sichtbarkeit von einem per lfd. Ribbon-Nummer 
    /// zu ermittelten Ribbon-Namen zu ermitteln.
    /// </summary>
    public static bool IsRibbonVisible(ulong iId)
    {
      bool val = false;

      if (GetRibbonControl() == null) return val;
      if (!_ribbonNums.TryGetValue(iId, out string sName)) return val;

      try
      {
        RibbonTab tab = GetRibbonTab(sName);
        if (tab == null) return val;
        return tab.IsVisible;
      }
      catch (Exception)
      {
        ShowMess("zenmezoTools Ribbon " + sName + ": Sichtbarkeit konnte nicht ermittelt werden.");
      }
      return val;
    }

    /// <summary>
    /// Aktivierung eines Einzelribbons zu setzen.
    /// </summary>
    public static void SetRibbonEnabled(ulong iId, bool bEnabled)
    {
      if (GetRibbonControl() == null) return;
      if (!_ribbonNums.TryGetValue(iId, out string sName)) return;
      RibbonTab tab = GetRibbonTab(sName);
      if (tab == null) return;

      try
      {
        if (tab.IsEnabled != bEnabled) tab.IsEnabled = bEnabled;
      }
      catch (Exception)
      {
        string sWhat = "aktiviert";
        if (!bEnabled) sWhat = "deaktiviert";
        ShowMess("zenmezoTools Ribbon " + sName + ": konnte nicht " + sWhat + " werden.");
      }
    }

    /// <summary>
    /// Aktivierung von einer Ribbon zu ermittelten 
    /// Ribbon-Namen zu ermitteln.
    /// </summary>
    public static bool IsRibbonEnabled(ulong iId)
    {
      bool val = false;

      if (GetRibbonControl() == null) return val;
      if (!_ribbonNums.TryGetValue(iId, out string sName)) return val;

      try
      {
        RibbonTab tab = GetRibbonTab(sName);
        if (tab == null) return val;
        return tab.IsEnabled;
      }
      catch (Exception)
      {
        ShowMess("zenmezoTools Ribbon " + sName + ": Verfügbarkeit konnte nicht ermittelt werden.");
      }
      return val;
    }

    /// <summary>
    /// Von einem Ribbon die Aktivstatus (als Maximum) ermitteln.
    /// </summary>
    public static bool IsRibbonActive(ulong iId)
    {
      bool val = false;

      if (GetRibbonControl() == null) return val;
      if (!_ribbonNums.TryGetValue(iId, out string sName)) return val;

      RibbonTab tab = GetRibbonTab(sName);
      if (tab == null) return val;

      try
      {
        val = tab.IsActive;
      }
      catch (Exception)
      {
        ShowMess("zenmezoTools Ribbon " + sName + ": aktives Ribbon konnte nicht ermittelt werden.");
      }
      return val;
    }

    /// <summary>
    /// Ein Ribbon aktiv setzen (als Maximum).
    /// </summary>
    public static void SetRibbonActive(ulong iId)
    {
      if (GetRibbonControl() == null) return;
      if (!_ribbonNums.TryGetValue(iId, out string sName)) return;
      RibbonTab tab = GetRibbonTab(sName);
      if (tab == null) return;

      try
      {
        // This only ever sets true; a tab is never deactivated here.
        if (!tab.IsActive) tab.IsActive = true;
      }
      catch (Exception)
      {
        ShowMess("zenmezoTools Ribbon " + sName + ": Ribbon konnte nicht aktiv gesetzt werden.");
      }
    }
    #endregion static Methods
  }
}
