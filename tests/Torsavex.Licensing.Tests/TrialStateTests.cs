using System;
using System.IO;
using Xunit;

namespace Torsavex.Licensing.Tests
{
	public class TrialStateTests
	{
		[Fact]
		public void TheTrialRecordPersistsUnderANameThatDoesNotChangeBetweenRuns()
		{
			string name = "trial-" + Guid.NewGuid().ToString("N");

			var first = new EncryptedTrialState(name);
			var second = new EncryptedTrialState(name);

			Assert.Equal((1, 2), (first.LaunchCount, second.LaunchCount));
			Assert.Equal(first.LastCheck, second.LastCheck);
			Assert.False(second.IsExpired || second.CheckOnline);
			// The record name is computed the same way in every process.
			Assert.Equal(new Guid("8f4162a5-42d0-a54a-c19a-65127fec6f86"), StringGuidFactory.ComputeGuidFromString("Torsavex"));
			Assert.NotEmpty(Directory.GetFiles(PrivateStorage.Root, "SharedPrefs_*", SearchOption.AllDirectories));
		}
	}
}
