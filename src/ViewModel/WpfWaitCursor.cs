/*
 * Shows the wait cursor app-wide while an instance is alive and restores the previous override
 * cursor on Dispose.
 */
using System.Windows.Input;

namespace Diploma.ViewModel
{
	public sealed class WpfWaitCursor : System.IDisposable
	{
		private Cursor m_oldCursor;

		public WpfWaitCursor ( )
		{
			// The previous override is saved so that nested uses, disposed in reverse order, each
			// restore the cursor they replaced.
			m_oldCursor = System.Windows.Input.Mouse.OverrideCursor;
			System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
		}

		public void Dispose ( )
		{
			System.Windows.Input.Mouse.OverrideCursor = m_oldCursor;
		}
	}
}
