// Beispiel: übernimmt den Teil des CAD-Hosts und ruft die Bibliothek wie ein Plug-in auf.
// Jedes Argument ist ein Tab "Name=Titel", ein führendes "-" legt ihn ausgeblendet an.
// Ohne Argumente wird kein Ribbon gesetzt.
using System;
using Teigha.Ribbon;
using WeldaVia.Ribbon;

if (args.Length > 0)
{
  var ribbonControl = new RibbonControl();
  foreach (string arg in args)
  {
    string[] parts = arg.TrimStart('-').Split('=', 2);
    ribbonControl.Tabs.Add(new RibbonTab
    {
      Name = parts[0], Title = parts[^1], IsVisible = !arg.StartsWith('-')
    });
  }
  RibbonServices.RibbonPaletteSet = new RibbonPaletteSet { RibbonControl = ribbonControl };
}

RibbonFuncs.ShowMess("Beispiel gestartet");
Print("GetRibbonControl: " + (RibbonFuncs.GetRibbonControl() == null ? "null" : "vorhanden"));
var titles = RibbonFuncs.GetRibbonTabTitles();
Print("GetRibbonTabTitles: " + (titles == null ? "null" : string.Join(", ", titles)));
string sName = titles?.Count > 0 ? titles[0] : "Start";
Print("GetRibbonTab(" + sName + "): " + (RibbonFuncs.GetRibbonTab(sName) is RibbonTab tab ? tab.Name + "=" + tab.Title : "null"));
Print("IsRibbonVisible(" + sName + "): " + RibbonFuncs.IsRibbonVisible(sName));
bool bFound = RibbonFuncs.GetRibbon(sName, out ulong iNum);
Print("GetRibbon(" + sName + "): " + bFound + ", Nummer " + iNum);
RibbonFuncs.BeginRibbonLockInvisible();
RibbonFuncs.SetRibbonVisible(iNum, true);
Print("SetRibbonVisible(" + iNum + ", True), IsRibbonVisible: " + RibbonFuncs.IsRibbonVisible(iNum));
RibbonFuncs.SetRibbonEnabled(iNum, false);
Print("SetRibbonEnabled(" + iNum + ", False), IsRibbonEnabled: " + RibbonFuncs.IsRibbonEnabled(iNum));
RibbonFuncs.SetRibbonActive(iNum);
Print("SetRibbonActive(" + iNum + "), IsRibbonActive: " + RibbonFuncs.IsRibbonActive(iNum));
RibbonFuncs.EndRibbonLockInvisible();
Print("EndRibbonLockInvisible, IsRibbonVisible: " + RibbonFuncs.IsRibbonVisible(iNum));
Console.WriteLine();

// Wie die Meldungen der Befehlszeile beginnt jedes Ergebnis auf einer neuen Zeile.
static void Print(string sLine)
{
  Console.Write("\n" + sLine);
}
