// Stand-in for the vendor's shared WPF library, namespace Infragistics.Windows.Controls (outside code): only the members part 005 calls.
// The tool window is shown as the content of a plain WPF Window.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Infragistics.Windows.Controls
{
	/// <summary>
	/// A floating window around its content, shown over an owner element.
	/// </summary>
	public class ToolWindow : ContentControl
	{
		#region Member Variables

		private Window _host;
		private bool? _dialogResult;

		#endregion //Member Variables

		#region Properties

		/// <summary>
		/// Identifies the <see cref="Title"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register( "Title",
			typeof( string ), typeof( ToolWindow ), new FrameworkPropertyMetadata( null ) );

		/// <summary>
		/// Gets or sets the caption.
		/// </summary>
		public string Title
		{
			get { return (string)this.GetValue( TitleProperty ); }
			set { this.SetValue( TitleProperty, value ); }
		}

		/// <summary>
		/// Gets or sets whether the user may close the window; true by default.
		/// </summary>
		public bool AllowClose { get; set; } = true;

		/// <summary>
		/// Gets or sets how the window can be resized.
		/// </summary>
		public ResizeMode ResizeMode { get; set; } = ResizeMode.CanResize;

		/// <summary>
		/// Gets or sets where the window first appears.
		/// </summary>
		public ToolWindowStartupLocation WindowStartupLocation { get; set; }

		/// <summary>
		/// Gets or sets the result of a dialog; setting it closes the window.
		/// </summary>
		public bool? DialogResult
		{
			get { return _dialogResult; }
			set
			{
				_dialogResult = value;

				if ( _host != null )
					_host.Close();
			}
		}

		#endregion //Properties

		#region Events

		/// <summary>
		/// Raised when the window is about to close; set Cancel to keep it open.
		/// </summary>
		public event CancelEventHandler Closing;

		#endregion //Events

		#region Methods

		/// <summary>
		/// Brings the shown window to the front.
		/// </summary>
		public void Activate()
		{
			if ( _host != null )
				_host.Activate();
		}

		/// <summary>
		/// Shows the window over the owner and returns at once.
		/// </summary>
		public void Show( FrameworkElement owner )
		{
			this.CreateHost( owner, null ).Show();
		}

		/// <summary>
		/// Shows the window modally over the owner; <paramref name="closedCallback"/> receives the window and its
		/// <see cref="DialogResult"/> once it has closed.
		/// </summary>
		public void ShowDialog( FrameworkElement owner, Action<ToolWindow, bool?> closedCallback )
		{
			_dialogResult = null;
			this.CreateHost( owner, closedCallback ).ShowDialog();
		}

		private Window CreateHost( FrameworkElement owner, Action<ToolWindow, bool?> closedCallback )
		{
			if ( _host != null )
				throw new InvalidOperationException( "The tool window is already shown." );

			Window host = new Window();
			host.Owner = owner != null ? Window.GetWindow( owner ) : null;
			host.ResizeMode = this.ResizeMode;
			host.SizeToContent = SizeToContent.WidthAndHeight;
			host.ShowInTaskbar = false;
			host.WindowStartupLocation = host.Owner != null && this.WindowStartupLocation == ToolWindowStartupLocation.CenterOwner
				? System.Windows.WindowStartupLocation.CenterOwner
				: System.Windows.WindowStartupLocation.CenterScreen;
			host.SetBinding( Window.TitleProperty, new Binding( "Title" ) { Source = this } );

			host.Closing += ( sender, e ) =>
			{
				if ( !this.AllowClose && !_dialogResult.HasValue )
					e.Cancel = true;
				else if ( this.Closing != null )
					this.Closing( this, e );
			};

			host.Closed += ( sender, e ) =>
			{
				host.Content = null;
				_host = null;

				if ( closedCallback != null )
					closedCallback( this, _dialogResult );
			};

			host.Content = this;
			_host = host;
			return host;
		}

		#endregion //Methods
	}
}
