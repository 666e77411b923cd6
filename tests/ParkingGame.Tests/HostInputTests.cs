/*
 * Checks the plugin prompt against text typed through the host. Handlers go onto PluginManager's
 * static events before a PluginManager is built, then a prompt is shown. Typed text finishes the
 * prompt with that text, and typing null counts as closing the keyboard, which cancels it. The
 * finally removes both handlers because the events are static and outlive the test.
 */
using UnityEngine;
using Xunit;

namespace ParkingGame.Tests
{
	/// <summary>What the host hands the game beyond taps and keys: typed text for the plugin prompt.</summary>
	public class HostInputTests : HostTest
	{
		[Fact]
		public void ThePromptTakesTheTypedTextAndClosingTheKeyboardCancelsIt()
		{
			string typed = null;
			int cancelled = 0;
			PMActionString onTyped = text => typed = text;
			PMAction onCancelled = () => cancelled++;
			PluginManager.PromptWithOneFieldFinishedEvent += onTyped;
			PluginManager.PromptCancelledEvent += onCancelled;
			Host.Build(() => new GameObject("PluginManager").AddComponent<PluginManager>());
			try
			{
				PluginManager.ShowPrompt("Code", "Type your code", string.Empty, false);
				Host.RunFrames(3);
				// Three frames pass with no text typed, and the prompt stays open.
				Assert.Null(typed);
				Host.TypeText("GIFT42");
				Host.RunFrames(2);
				Assert.Equal("GIFT42", typed);
				Assert.Equal(0, cancelled);

				PluginManager.ShowPrompt("Code", "Type your code", string.Empty, false);
				Host.TypeText(null);
				Host.RunFrames(2);
				Assert.Equal(1, cancelled);
			}
			finally
			{
				PluginManager.PromptWithOneFieldFinishedEvent -= onTyped;
				PluginManager.PromptCancelledEvent -= onCancelled;
			}
		}
	}
}
