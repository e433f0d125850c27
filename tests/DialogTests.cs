/*
 * Checks the manager's sharing and dialog methods by what they print to the console and what the
 * canvas shows. Each test first starts a fresh play through Session.Start.
 */
using Xunit;
using static IntegrationManager;

public class DialogTests : Session
{
	const string Text = "I am playing Example Game!";
	const string Screenshot = " [image 1080x1920]";
	const string Texture = " [image 512x512]";

	/// <summary>
	/// Each row gives three values: the sharing type, the name of the public method invoked for it,
	/// and the post it should print.
	/// </summary>
	[Theory]
	[InlineData(typeOfSharing.Native_Text, "Share_Native_Text", "Share sheet: Example Game: " + Text)]
	[InlineData(typeOfSharing.Native_ScreenShot, "Share_Native_ScreenShot", "Share sheet: Example Game: " + Text + Screenshot)]
	[InlineData(typeOfSharing.Facebook_Text, "Share_Facebook_Text", "Facebook: " + Text)]
	[InlineData(typeOfSharing.Facebook_ScreenShot, "Share_Facebook_ScreenShot", "Facebook: " + Text + Screenshot)]
	[InlineData(typeOfSharing.Facebook_Texture, "Share_Facebook_Texture", "Facebook: " + Text + Texture)]
	[InlineData(typeOfSharing.WhatsApp, "Share_WhatsApp_Texture", "WhatsApp: " + Text + Texture)]
	[InlineData(typeOfSharing.Twitter_text, "Share_Twitter_text", "Twitter: " + Text)]
	[InlineData(typeOfSharing.Twitter_ScreenShot, "Share_Twitter_ScreenShot", "Twitter: " + Text + Screenshot)]
	public void EachKindOfSharingPostsWhereItSays(typeOfSharing shareType, string share, string post)
	{
		Start(m => m.ShareType = shareType);

		manager.Share();
		// Finds the public instance method by name and calls it with no arguments; a name with no
		// such method gives null, and this line then throws.
		typeof(IntegrationManager).GetMethod(share).Invoke(manager, null);
		manager.CanShare = false;
		manager.Share();

		Assert.Equal(post + "\n" + post + "\n", Printed());
	}

	[Fact]
	public void YesOnTheRateUsPopUpOpensTheStoreAndItIsNotShownAgain()
	{
		Start();

		manager.ShowRateUsPopUp();
		Assert.EndsWith("Will you Rate Us? | You might have liked our game, tap on YES and give us a review. | [Yes] [No]\n", Canvas());
		Host.Press(manager, "OnPositiveButton");
		manager.ShowRateUsPopUp();

		// Start already drained the output, so this holds the store URL printed after the press
		// and the message printed by the second show.
		Assert.Equal("Open URL market://details?id=com.example.game\nUser has rated this app, No need to show this pop up any more\n", Printed());
		Assert.DoesNotContain("Will you Rate Us?", Canvas());
	}

	[Fact]
	public void ShowPopUpHasThreeForms()
	{
		Start();

		manager.ShowPopUp("Plain", "One", "OK");
		manager.ShowPopUp("Told", "Two", "OK", "", "Read this");
		manager.ShowPopUp("Asked", "Three", "Yes", "No", "Choose");
		manager.ShowPopUp("Asked", "Four", "Yes", "No");

		Assert.EndsWith("One |  | [OK]\n  DialogBox(Clone): Two | Read this | [OK]\n  DialogBox(Clone): Three | Choose | [Yes] [No]\n  DialogBox(Clone): Four |  | [Yes] [No]\n", Canvas());
		// The canvas then ends with the third dialog, so the fourth, two-button dialog is the one
		// removed.
		Host.Press(manager, "OnNegativeButton");
		Assert.EndsWith("Three | Choose | [Yes] [No]\n", Canvas());
	}
}
