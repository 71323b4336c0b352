/*
 * Runs Program.Main on a reset engine with the console captured, restores the console even if Main
 * throws, then looks for both results lines.
 */
using System;
using System.IO;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheStartPlaysARunAndPrintsItsResults()
	{
		UnityEngine.Engine.Reset();
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			Program.Main();
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("Results: score '15'", output.ToString());
		Assert.Contains("Results: showing", output.ToString());
	}
}
