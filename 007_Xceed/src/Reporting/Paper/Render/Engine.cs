using System;
using System.Collections;
using System.Drawing;
using System.Reflection;

namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// Drives the stages of the renderers: each static stage method runs the renderer's stage and
	/// records its result on the renderer. It also evaluates expressions and measures text. The
	/// instance methods hear the layout events the renderers pass on.
	/// </summary>
	internal class Engine
	{
		/// <summary>
		/// Called for each layoutable FindChild visits; setting found stops the search.
		/// </summary>
		public delegate void FindChildDelegate( ref bool found, ILayoutable current, ILayoutable child, int level, int position, object context );

		/// <summary>
		/// The evaluation method of each expression type, found once through its
		/// ExpressionEvaluationMethodAttribute.
		/// </summary>
		private static Hashtable s_evaluationMethods = new Hashtable();

		public Engine()
		{
		}

		#region Stages

		public static bool SetupRender( Environment environment, IRenderer renderer )
		{
			bool result = renderer.SetupRender( environment );

			IRendererResults results = renderer as IRendererResults;
			if( results != null )
				results.SetupRenderResult = new BooleanObject( result );

			return result;
		}

		/// <summary>
		/// Makes the renderer of a page and sets it up.
		/// </summary>
		public static bool SetupRender( Environment environment, Page page, out PageRenderer pageRenderer )
		{
			pageRenderer = environment.RendererFactory.CreatePageRenderer( page );

			return ( pageRenderer != null ) && Engine.SetupRender( environment, pageRenderer );
		}

		public static void ResetRender( Environment environment, IRenderer renderer )
		{
			renderer.ResetRender( environment );
		}

		/// <summary>
		/// A renderer that repeats with its master and ended on the last page starts over, so that
		/// it renders whole again on this one.
		/// </summary>
		public static bool PrepareRender( Environment environment, IRenderer renderer )
		{
			IRendererResults results = renderer as IRendererResults;
			IRepeatWithRenderer repeatWithRenderer = renderer as IRepeatWithRenderer;

			if( results != null && results.EndRenderResultInconclusive && repeatWithRenderer != null && repeatWithRenderer.RepeatWith != null )
			{
				renderer.ResetRender( environment );
				results.EndRenderResultInconclusive = false;
			}

			bool result = renderer.PrepareRender( environment );

			if( results != null )
			{
				results.PrepareRenderResult = new BooleanObject( result );
				results.EndRenderResult = null;
			}

			return result;
		}

		public static bool Render( Environment environment, IRenderer renderer )
		{
			bool result = renderer.Render( environment );

			IRendererResults results = renderer as IRendererResults;
			if( results != null )
				results.RenderResult = new BooleanObject( result );

			return result;
		}

		public static bool Export( Exporter exporter, Environment environment, IRenderer renderer )
		{
			bool result = renderer.Export( exporter, environment );

			IRendererResults results = renderer as IRendererResults;
			if( results != null )
				results.ExportResult = result;

			return result;
		}

		/// <summary>
		/// A renderer that repeats with another one and has ended goes on as long as its master
		/// does, which is not known yet (a master ends after what it holds): its result is
		/// inconclusive, and it is listed in the environment until a set owned by its master
		/// settles it.
		/// </summary>
		public static bool EndRender( Environment environment, IRenderer renderer, ref bool inconclusive )
		{
			bool endInconclusive = false;
			bool result = renderer.EndRender( environment, ref endInconclusive );

			IRepeatWithRenderer repeatWithRenderer = renderer as IRepeatWithRenderer;
			if( result == false && repeatWithRenderer != null && repeatWithRenderer.RepeatWith != null )
			{
				endInconclusive = true;

				if( !( ( IList )environment.InconclusiveRenderers ).Contains( renderer ) )
					environment.InconclusiveRenderers.Add( renderer );
			}

			IRendererResults results = renderer as IRendererResults;
			if( results != null )
			{
				results.EndRenderResult = new BooleanObject( result );
				results.EndRenderResultInconclusive = endInconclusive;
			}

			inconclusive = endInconclusive;
			return result;
		}

		public static void CleanupRender( Environment environment, IRenderer renderer )
		{
			renderer.CleanupRender( environment );
		}

		/// <summary>
		/// The renderer at the end of the RepeatWith chain.
		/// </summary>
		public static IRenderer GetEffectiveMaster( IRepeatWithRenderer renderer )
		{
			if( renderer == null )
				return null;

			while( renderer.RepeatWith != null )
				renderer = renderer.RepeatWith;

			return renderer;
		}

		#endregion Stages

		#region Expressions

		/// <summary>
		/// Calls the method of the expression marked with ExpressionEvaluationMethodAttribute.
		/// </summary>
		public static object EvaluateExpression( Expression expression, ElementRenderer elementRenderer, Environment environment )
		{
			Type type = expression.GetType();
			MethodInfo method;

			lock( s_evaluationMethods )
			{
				method = ( MethodInfo )s_evaluationMethods[ type ];
				if( method == null )
				{
					foreach( MethodInfo candidate in type.GetMethods( BindingFlags.Public | BindingFlags.Instance ) )
					{
						if( candidate.IsDefined( typeof( ExpressionEvaluationMethodAttribute ), true ) )
						{
							method = candidate;
							break;
						}
					}

					if( method == null )
						throw new ExpressionException( type, "The expression " + type.Name + " has no evaluation method." );

					s_evaluationMethods[ type ] = method;
				}
			}

			try
			{
				return method.Invoke( expression, new object[] { elementRenderer, environment } );
			}
			catch( TargetInvocationException exception )
			{
				throw exception.InnerException;
			}
		}

		public static void EvaluateRendererExpressions( ExpressionSchedule currentTime, ElementRenderer elementRenderer, Environment environment )
		{
			if( elementRenderer != null )
				elementRenderer.EvaluateExpressions( currentTime, environment );
		}

		#endregion Expressions

		#region Measuring and searching

		/// <summary>
		/// Measures text within a layout size whose infinite components do not limit it.
		/// </summary>
		public static SizeD MeasureString( string text, Font font, SizeD layoutSize, StringFormat format, Graphics graphics )
		{
			SizeF layoutArea = new SizeF(
				Limits.IsInfinite( layoutSize.Width ) || Limits.IsSizeInvalid( layoutSize.Width ) ? 0f : ( float )layoutSize.Width,
				Limits.IsInfinite( layoutSize.Height ) || Limits.IsSizeInvalid( layoutSize.Height ) ? 0f : ( float )layoutSize.Height );

			SizeF size = graphics.MeasureString( ( text != null ) ? text : string.Empty, font, layoutArea, format );

			return new SizeD( size.Width, size.Height );
		}

		/// <summary>
		/// Walks the layoutables under root, depth first in layout order, until it reaches child or
		/// the callback sets found; x and y receive the level and the position where it stopped.
		/// </summary>
		public static void FindChild( ILayoutable child, GroupRenderer root, FindChildDelegate callback, ref int x, ref int y, object context )
		{
			bool found = false;
			Engine.FindChild( child, root, callback, 0, 0, ref found, ref x, ref y, context );
		}

		private static bool FindChild( ILayoutable child, ILayoutable current, FindChildDelegate callback, int level, int position, ref bool found, ref int x, ref int y, object context )
		{
			x = level;
			y = position;

			if( current == child )
				return true;

			callback( ref found, current, child, level, position, context );
			if( found )
				return true;

			GroupArea groupArea = current.Area as GroupArea;
			if( groupArea != null && groupArea.Layoutables != null )
			{
				IList layoutables = groupArea.Layoutables;
				for( int i = 0; i < layoutables.Count; i++ )
				{
					if( Engine.FindChild( child, ( ILayoutable )layoutables[ i ], callback, level + 1, i, ref found, ref x, ref y, context ) )
						return true;
				}
			}

			return false;
		}

		#endregion Measuring and searching

		#region Layout events

		/// <summary>
		/// The layouters already move on, cut off or force into the room what does not fit; the
		/// engine is told and leaves their decisions as they are.
		/// </summary>
		public void OnInadequateSizeLimitsPosted( ILayoutableRenderer renderer, AreaResults sender, SizeLimitsPostedEventArgs eventArgs )
		{
		}

		public void OnCutOffFromPage( ILayoutableRenderer renderer, AreaResults sender, LayoutEventArgs eventArgs )
		{
		}

		public void OnPartialChildrenSizeLimitsPosted( ILayoutableRenderer renderer, GroupAreaResults sender, ChildrenSizeLimitsPostedEventArgs eventArgs )
		{
		}

		public void OnKeepTogetherFailed( ILayoutableRenderer renderer, GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
		{
		}

		public void OnAllChildrenCutOff( ILayoutableRenderer renderer, GroupAreaResults sender, LayoutEventArgs eventArgs )
		{
		}

		#endregion Layout events
	}
}
