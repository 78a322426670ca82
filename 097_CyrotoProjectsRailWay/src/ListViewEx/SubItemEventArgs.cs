/*
 * The arguments of the two list-view sub-item delegates in ListViewEx.cs. Nothing in the tree
 * raises these events, so they carry nothing beyond EventArgs.
 */
using System;

namespace ListViewEx
{
	public class SubItemEventArgs : EventArgs
	{
	}

	public class SubItemEndEditingEventArgs : SubItemEventArgs
	{
	}
}
