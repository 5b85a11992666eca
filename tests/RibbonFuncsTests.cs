/*
 * Tests RibbonFuncs against a host ribbon that each test builds itself by replacing
 * RibbonServices.RibbonPaletteSet. RibbonFuncs hands out a number for a tab through GetRibbon, and
 * the Set/Is methods then address that tab by number. Console output is captured to check what
 * reaches the command line. Both the palette and the numbers outlive a single test, so every test
 * sets its own ribbon before it calls RibbonFuncs.
 */
using System;
using System.IO;
using Teigha.Ribbon;
using Xunit;

// RibbonFuncs hält seine Nummern statisch, das Ribbon des Hosts ist global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WeldaVia.Ribbon.Tests
{
  public class RibbonFuncsTests
  {
    /// <summary>
    /// Expected output when the palette is missing; like every log line it starts with a line
    /// break, so it stands on its own row.
    /// </summary>
    private const string NoRibbon =
      "\nNETlib Log: zenmezoTools Ribbon: es konnte kein Ribbon gefunden werden.";

    /// <summary>
    /// Teil des Hosts: Ribbon mit den Tabs setzen
    /// </summary>
    private static void SetRibbon(params RibbonTab[] tabs)
    {
      // A new control on every call replaces the whole ribbon, so tabs from an earlier call are
      // gone; GetRibbon_NumbersTabs_ForgetsGoneOnes relies on this.
      var ribbonControl = new RibbonControl();
      foreach (RibbonTab tab in tabs) ribbonControl.Tabs.Add(tab);
      RibbonServices.RibbonPaletteSet = new RibbonPaletteSet { RibbonControl = ribbonControl };
    }

    /// <summary>
    /// Ribbon mit einem Tab setzen und diesen anmelden
    /// </summary>
    private static RibbonTab RegisteredTab(out ulong iNum)
    {
      var tab = new RibbonTab { Name = "Start", Title = "Start" };
      SetRibbon(tab);
      // The result is ignored: "Start" is the only tab, so only the number is wanted.
      RibbonFuncs.GetRibbon("Start", out iNum);
      return tab;
    }

    /// <summary>
    /// Was die Aktion in die Befehlszeile schreibt
    /// </summary>
    private static string CommandLine(Action action)
    {
      TextWriter previous = Console.Out;
      var writer = new StringWriter();
      // Console.Out is swapped globally; the finally restores it even when an assertion inside the
      // action throws, so later tests still write to the real console.
      Console.SetOut(writer);
      try { action(); }
      finally { Console.SetOut(previous); }
      // For example, ShowMess("Hallo") gives "\nNETlib Log: Hallo".
      return writer.ToString();
    }

    [Fact]
    public void ShowMess_WritesLogOnItsOwnRow()
    {
      Assert.Equal("\nNETlib Log: Hallo", CommandLine(() => RibbonFuncs.ShowMess("Hallo")));
    }

    [Fact]
    public void GetRibbonControl_ReturnsHostsRibbon_OrEmptyOneWhenPaletteHasNone()
    {
      SetRibbon(new RibbonTab { Name = "Start", Title = "Start" });
      // Assert.Same checks identity: the host's own control is returned, not a copy.
      Assert.Same(RibbonServices.RibbonPaletteSet.RibbonControl, RibbonFuncs.GetRibbonControl());

      // A palette without a control yields an empty title list, not null; only a missing palette
      // gives null.
      RibbonServices.RibbonPaletteSet = new RibbonPaletteSet();
      Assert.Empty(RibbonFuncs.GetRibbonTabTitles());
    }

    [Fact]
    public void NoRibbon_ShowsMessage_ReturnsNullOrFalse()
    {
      RibbonServices.RibbonPaletteSet = null;
      // The message must appear exactly once for a single GetRibbonControl call.
      Assert.Equal(NoRibbon, CommandLine(() => Assert.Null(RibbonFuncs.GetRibbonControl())));

      // The output is discarded here; only the null, false and zero results are checked.
      CommandLine(() =>
      {
        Assert.Null(RibbonFuncs.GetRibbonTabTitles());
        Assert.Null(RibbonFuncs.GetRibbonTab("Start"));
        Assert.False(RibbonFuncs.IsRibbonVisible("Start"));
        Assert.False(RibbonFuncs.GetRibbon("Start", out ulong iNum));
        // A failed GetRibbon sets the number to 0, which is never handed out for a found tab (see
        // the NotEqual check below).
        Assert.Equal(0UL, iNum);
      });
    }

    [Fact]
    public void GetRibbonTabTitles_AllTitlesInTabOrder()
    {
      // Duplicate titles are both kept, and the result follows the tab order, not alphabetical
      // order.
      SetRibbon(new RibbonTab { Name = "B", Title = "Beta" },
        new RibbonTab { Name = "C", Title = "Beta" },
        new RibbonTab { Name = "A", Title = "Alpha" });

      Assert.Equal(new[] { "Beta", "Beta", "Alpha" }, RibbonFuncs.GetRibbonTabTitles());
    }

    [Fact]
    public void GetRibbonTab_FirstTabByNameOrTitle_ElseNull()
    {
      var first = new RibbonTab { Name = "Einf", Title = "Insert" };
      var second = new RibbonTab { Name = "Insert", Title = "Einfügen" };
      SetRibbon(first, second);

      // Lookup compares both Name and Title and returns the first match in tab order. "Insert" is
      // the Title of first and the Name of second, so first wins.
      Assert.Same(first, RibbonFuncs.GetRibbonTab("Einf"));
      Assert.Same(second, RibbonFuncs.GetRibbonTab("Einfügen"));
      Assert.Same(first, RibbonFuncs.GetRibbonTab("Insert"));
      Assert.Null(RibbonFuncs.GetRibbonTab("Fehlt"));
    }

    [Fact]
    public void IsRibbonVisibleByName_FalseWhenHiddenOrUnknown()
    {
      SetRibbon(new RibbonTab { Name = "Start", Title = "Start" },
        new RibbonTab { Name = "Ansicht", Title = "View", IsVisible = false });

      Assert.True(RibbonFuncs.IsRibbonVisible("Start"));
      // "View" matches by title a tab named "Ansicht" that is hidden, so the result is false.
      Assert.False(RibbonFuncs.IsRibbonVisible("View"));
      Assert.False(RibbonFuncs.IsRibbonVisible("Fehlt"));
    }

    [Fact]
    public void GetRibbon_NumbersTabs_ForgetsGoneOnes()
    {
      SetRibbon(new RibbonTab { Name = "Start", Title = "Start" },
        new RibbonTab { Name = "Weg", Title = "Weg" });

      Assert.True(RibbonFuncs.GetRibbon("Weg", out ulong iWeg));
      // Asking again for the same tab returns the same number and does not register it twice.
      Assert.True(RibbonFuncs.GetRibbon("Weg", out ulong iAgain));
      Assert.True(RibbonFuncs.GetRibbon("Start", out ulong iStart));
      Assert.NotEqual(0UL, iWeg);
      Assert.Equal(iWeg, iAgain);
      Assert.NotEqual(iWeg, iStart);

      SetRibbon(new RibbonTab { Name = "Start", Title = "Start" });
      // Once the tab has left the ribbon, its number is forgotten: the call returns false and sets
      // the number to 0.
      Assert.False(RibbonFuncs.GetRibbon("Weg", out ulong iGone));
      Assert.Equal(0UL, iGone);

      SetRibbon(new RibbonTab { Name = "Weg", Title = "Weg" });
      Assert.True(RibbonFuncs.GetRibbon("Weg", out ulong iNew));
      // A new tab with the old name gets a fresh, larger number instead of the old one.
      Assert.True(iNew > iWeg);
    }

    [Fact]
    public void SetRibbonVisible_HidesAndShowsByNumber()
    {
      RibbonTab tab = RegisteredTab(out ulong iNum);

      RibbonFuncs.SetRibbonVisible(iNum, false);
      Assert.False(tab.IsVisible);
      Assert.False(RibbonFuncs.IsRibbonVisible(iNum));
      RibbonFuncs.SetRibbonVisible(iNum, true);
      Assert.True(RibbonFuncs.IsRibbonVisible(iNum));
    }

    [Fact]
    public void SetRibbonEnabled_DisablesAndEnablesByNumber()
    {
      RibbonTab tab = RegisteredTab(out ulong iNum);

      RibbonFuncs.SetRibbonEnabled(iNum, false);
      Assert.False(tab.IsEnabled);
      Assert.False(RibbonFuncs.IsRibbonEnabled(iNum));
      RibbonFuncs.SetRibbonEnabled(iNum, true);
      Assert.True(RibbonFuncs.IsRibbonEnabled(iNum));
    }

    [Fact]
    public void SetRibbonActive_ActivatesByNumber()
    {
      RibbonTab tab = RegisteredTab(out ulong iNum);

      // A freshly added tab starts inactive.
      Assert.False(RibbonFuncs.IsRibbonActive(iNum));
      RibbonFuncs.SetRibbonActive(iNum);
      Assert.True(tab.IsActive);
      Assert.True(RibbonFuncs.IsRibbonActive(iNum));
    }

    [Fact]
    public void UnregisteredNumber_IsIgnored()
    {
      var tab = new RibbonTab { Name = "Start", Title = "Start" };
      SetRibbon(tab);

      string sOut = CommandLine(() =>
      {
        // ulong.MaxValue was never handed out, so each setter does nothing and writes nothing.
        RibbonFuncs.SetRibbonVisible(ulong.MaxValue, false);
        RibbonFuncs.SetRibbonEnabled(ulong.MaxValue, false);
        RibbonFuncs.SetRibbonActive(ulong.MaxValue);
      });

      Assert.Equal("", sOut);
      Assert.True(tab.IsVisible && tab.IsEnabled && !tab.IsActive);
      Assert.False(RibbonFuncs.IsRibbonVisible(ulong.MaxValue));
      Assert.False(RibbonFuncs.IsRibbonEnabled(ulong.MaxValue));
      Assert.False(RibbonFuncs.IsRibbonActive(ulong.MaxValue));
    }

    [Fact]
    public void LockInvisible_HidesAgainOnlyTabsHiddenAtBegin()
    {
      var hidden = new RibbonTab { Name = "Verborgen", Title = "Verborgen", IsVisible = false };
      // This tab has only a Title and no Name, yet it is still hidden again, so the lock works per
      // tab, not per name.
      var untitledHidden = new RibbonTab { Title = "Ohne Namen", IsVisible = false };
      var visible = new RibbonTab { Name = "Start", Title = "Start" };
      var hiddenLater = new RibbonTab { Name = "Ansicht", Title = "Ansicht" };
      SetRibbon(hidden, untitledHidden, visible, hiddenLater);

      // Begin records the tabs hidden at that moment, and End hides exactly those again. A tab
      // hidden in between keeps its current state, and a visible tab stays visible.
      RibbonFuncs.BeginRibbonLockInvisible();
      hidden.IsVisible = true;
      untitledHidden.IsVisible = true;
      hiddenLater.IsVisible = false;
      RibbonFuncs.EndRibbonLockInvisible();

      Assert.False(hidden.IsVisible);
      Assert.False(untitledHidden.IsVisible);
      Assert.True(visible.IsVisible);
      Assert.False(hiddenLater.IsVisible);
    }
  }
}
