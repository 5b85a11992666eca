// Stand-in for the CAD host's API (Teigha.*): not the host itself, only the members that
// src/RibbonFuncs.cs calls. There is no ribbon until the host's part sets RibbonPaletteSet;
// it adds its tabs with RibbonControl.Tabs.Add. No events, no UI.
using System.Collections.Generic;

namespace Teigha.Ribbon
{
  /// <summary>
  /// Zugang zum Ribbon des Hosts; null, solange der Host kein Ribbon geladen hat
  /// </summary>
  public static class RibbonServices
  {
    public static RibbonPaletteSet RibbonPaletteSet { get; set; }
  }

  /// <summary>
  /// Palette, die das Ribbon trägt
  /// </summary>
  public class RibbonPaletteSet
  {
    public RibbonControl RibbonControl { get; set; }
  }

  /// <summary>
  /// Ribbon mit seinen Tabs
  /// </summary>
  public class RibbonControl
  {
    public RibbonTabCollection Tabs { get; } = new RibbonTabCollection();
  }

  /// <summary>
  /// Tabs in ihrer Reihenfolge
  /// </summary>
  public class RibbonTabCollection
  {
    private readonly List<RibbonTab> _tabs = new List<RibbonTab>();

    public void Add(RibbonTab tab)
    {
      _tabs.Add(tab);
    }

    public List<RibbonTab>.Enumerator GetEnumerator()
    {
      return _tabs.GetEnumerator();
    }
  }

  /// <summary>
  /// Ein Tab: neu sichtbar, verfügbar und nicht aktiv
  /// </summary>
  public class RibbonTab
  {
    public string Name { get; set; }
    public string Title { get; set; }
    public bool IsVisible { get; set; } = true;
    public bool IsEnabled { get; set; } = true;
    public bool IsActive { get; set; }
  }
}
