// Stand-in for the CAD host's API (Teigha.*): not the host itself, only the members that
// src/RibbonFuncs.cs calls. The command line is standard output.
using System;

namespace Teigha.ApplicationServices.Core
{
  /// <summary>
  /// Anwendung des CAD-Hosts
  /// </summary>
  public static class Application
  {
    public static DocumentManager DocumentManager { get; } = new DocumentManager();
  }

  /// <summary>
  /// Verwaltung der Zeichnungen
  /// </summary>
  public class DocumentManager
  {
    public Document MdiActiveDocument { get; } = new Document();
  }

  /// <summary>
  /// Aktive Zeichnung
  /// </summary>
  public class Document
  {
    public Editor Editor { get; } = new Editor();
  }

  /// <summary>
  /// Befehlszeile
  /// </summary>
  public class Editor
  {
    public void WriteMessage(string message)
    {
      Console.Write(message);
    }
  }
}
