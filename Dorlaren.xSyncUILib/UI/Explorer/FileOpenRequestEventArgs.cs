/*
 * Carries the path of a file that a handler is asked to open.
 */
using System;

namespace Dorlaren.xSyncUILib.UI.Explorer {
	public class FileOpenRequestEventArgs : EventArgs {
		public String FilePath { get; private set; }

		public FileOpenRequestEventArgs(String filePath) {
			this.FilePath = filePath;
		}
	}
}
