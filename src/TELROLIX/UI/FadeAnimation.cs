/*
 * Shared UI types: a colour provider contract that can be reset, and a fade direction.
 */
using UnityEngine;

namespace TELROLIX.UI
{
	public interface IColorProvider
	{
		void Reset();
	}

	public enum Fade
	{
		None,
		In,
		Out
	}
}
