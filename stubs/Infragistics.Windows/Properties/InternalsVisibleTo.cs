// Stand-in for the vendor's shared WPF library (outside code): the grid overrides members this library declares
// internal / protected internal (IGControlBase.Commands, PerformFocusOnPreviewMouseLeftButtonDown), so its assembly sees them.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("InfragisticsWPF.DataPresenter")]
