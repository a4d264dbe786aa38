/*
 * A Label drawn by MultiLineLabelRenderer instead of LabelRenderer. Every constructor forwards to
 * the matching Label constructor, so text, font, borders and defaults all come from Label, and
 * then runs its own Initialize.
 */
using System.ComponentModel;
using System.Drawing;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
   [DefaultPropertyAttribute( "Text" )]
   [DefaultRenderer(typeof( MultiLineLabelRenderer ))]
   internal class MultiLineLabel : Label
   {
      #region LIFETIME

      /// <summary>
      /// Implicitly uses the parameterless Label constructor, so the text starts as "Label" with
      /// the default font.
      /// </summary>
      public MultiLineLabel()
      {
        Initialize();
      }

      public MultiLineLabel( string text ) : base( text )
      {
        Initialize();
      }

      public MultiLineLabel( string text , FontStyle style ) : base( text , style )
      {
        Initialize();
      }

      public MultiLineLabel( string text , float size , FontStyle style ) : base( text , size , style )
      {
        Initialize();
     }

      public MultiLineLabel( string text , Font font , double width ) : base( text , font , width )
      {
        Initialize();
      }

      public MultiLineLabel( string text , params Border[] borders ) : base( text , borders )
      {
        Initialize();
      }

      public MultiLineLabel( StringExpression textExpression ) : base( textExpression )
      {
        Initialize();
      }

      public MultiLineLabel( StringExpression textExpression , params Border[] borders ) : base( textExpression , borders )
      {
        Initialize();
      }

      /// <summary>
      /// Has an empty body, so a MultiLineLabel keeps exactly the Label defaults.
      /// </summary>
      private void Initialize()
      {
      }
      #endregion
   }
}
