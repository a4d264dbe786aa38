/*
 * Holds optional page and document-information settings for an export: page orientation, paper
 * size, margins, and title, author, description and keywords text. Each setting has a property, an
 * Is...Defined query and a Reset... method, so a caller can tell a value that was set from one
 * left at its default. The reference-typed settings use null to mean "not defined". Landscape is a
 * bool with no null state, so it keeps a separate flag. No value is validated.
 */
using System.Windows.Forms;

using ReportMargins = System.Drawing.Printing.Margins;
using ReportPaperKind = System.Drawing.Printing.PaperKind;
using ReportPaperSize = System.Drawing.Printing.PaperSize;

namespace Xceed.Grid.Reporting
{
  public class ExportSettings
  {
    public ExportSettings()
    {
    }

    public bool Landscape
    {
      get
      {
        return m_landscape;
      }
      set
      {
        m_landscape = value;
        // False is also the default, so any assignment marks the setting defined, even one of
        // false; only ResetLandscape clears the flag.
        m_isLandscapeDefined = true;
      }
    }

    public bool IsLandscapeDefined
    {
      get
      {
        return m_isLandscapeDefined;
      }
    }

    public void ResetLandscape()
    {
      m_landscape = false;
      // Clearing both fields restores the state of a new instance: Landscape reads false and
      // IsLandscapeDefined reads false.
      m_isLandscapeDefined = false;
    }

    public ReportPaperSize PaperSize
    {
      get
      {
        return m_paperSize;
      }
      set
      {
        // Assigning null has the same effect as ResetPaperSize, since IsPaperSizeDefined only
        // checks for null; Margins behaves the same way.
        m_paperSize = value;
      }
    }
    
    public bool IsPaperSizeDefined
    {
      get
      {
        return (m_paperSize != null);
      }
    }

    public void ResetPaperSize()
    {
      m_paperSize = null;
    }

    public ReportMargins Margins
    {
      get
      {
        return m_margins;
      }
      set
      {
        m_margins = value;
      }
    }
    
    public bool IsMarginsDefined
    {
      get
      {
        return (m_margins != null);
      }
    }

    public void ResetMargins()
    {
      m_margins = null;
    }

    public string Title
    {
      get
      {
        return m_title;
      }
      set
      {
        // Any non-null string, however short, counts as defined; assigning null undefines it, as
        // with Author, Description and Keywords.
        m_title = value;
      }
    }

    public bool IsTitleDefined
    {
      get
      {
        return (m_title != null);
      }
    }

    public void ResetTitle()
    {
      m_title = null;
    }

    public string Author
    {
      get
      {
        return m_author;
      }
      set
      {
        m_author = value;
      }
    }

    public bool IsAuthorDefined
    {
      get
      {
        return (m_author != null);
      }
    }

    public void ResetAuthor()
    {
      m_author = null;
    }

    public string Description
    {
      get
      {
        return m_description;
      }
      set
      {
        m_description = value;
      }
    }

    public bool IsDescriptionDefined
    {
      get
      {
        return (m_description != null);
      }
    }

    public void ResetDescription()
    {
      m_description = null;
    }

    public string Keywords
    {
      get
      {
        return m_keywords;
      }
      set
      {
        m_keywords = value;
      }
    }

    public bool IsKeywordsDefined
    {
      get
      {
        return (m_keywords != null);
      }
    }

    public void ResetKeywords()
    {
      m_keywords = null;
    }

    bool m_landscape;
    bool m_isLandscapeDefined;

    ReportPaperSize m_paperSize;
    System.Drawing.Printing.Margins m_margins;

    string m_title = null;
    string m_author = null;
    string m_description = null;
    string m_keywords = null;
  }
}
