// Stand-in for the platform's Welririx.Core.BatchProcessing.ITaskApplet (interface): called members only.
using System;

namespace Welririx.Core.BatchProcessing
{
	public interface ITaskApplet
	{
	}
}
