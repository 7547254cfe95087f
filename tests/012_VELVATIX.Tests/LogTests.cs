/*
 * Checks that each Log setter raises PropertyChanged for its own name and then for the values
 * derived from it. It also checks that SPT is the total time per tile across the three counters.
 */
using System;
using System.Collections.Generic;
using VELVATIX.Service;
using Xunit;

namespace VELVATIX.Tests
{
	public class LogTests
	{
		[Fact]
		public void EachSetterRaisesItsOwnChangeAndItsDerivedOnes()
		{
			var log = new Log();
			var raised = new List<string>();
			log.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
			// Each pair holds a setter and the names it must raise, in order.
			var setters = new (Action Set, string[] Names)[]
			{
				(() => log.OutputTileCountDynamic = 1, new[] { "OutputTileCountDynamic", "OutputTileCountTotal" }),
				(() => log.OutputTileCountMemcached = 1, new[] { "OutputTileCountMemcached", "OutputTileCountTotal" }),
				(() => log.OutputTileCountFileCache = 1, new[] { "OutputTileCountFileCache", "OutputTileCountTotal" }),
				(() => log.OutputTileTotalTime = 1, new[] { "OutputTileTotalTime", "SPT" }),
				(() => log.RequestedIPs = new List<string>(), new[] { "RequestedIPs" }),
				(() => log.LastRequestClientIP = "127.0.0.1", new[] { "LastRequestClientIP" }),
				(() => log.RequestedClientCounts = 1, new[] { "RequestedClientCounts" }),
			};
			// Assert.Equal compares the lists in order and in full, so a name that is missing,
			// duplicated or out of order fails the check.
			foreach (var setter in setters)
			{
				// The list is cleared, so each setter is judged on its own notifications.
				raised.Clear();
				setter.Set();
				Assert.Equal(setter.Names, raised);
			}
		}

		[Fact]
		public void SptIsSecondsPerTileOverAllThreeCounts()
		{
			var log = new Log();
			log.OutputTileTotalTime = 5000;
			log.OutputTileCountDynamic = 5;
			log.OutputTileCountMemcached = 3;
			log.OutputTileCountFileCache = 2;
			Assert.Equal(10, log.OutputTileCountTotal);
			// 5000 over 10 tiles is 500 per tile, and the expected 0.5 shows a further division by
			// 1000.
			Assert.Equal(0.5, log.SPT);
		}
	}
}
