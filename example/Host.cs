// The Unity host's part: the scene with its prefabs and inspector values, the lifecycle messages and the button presses.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	// The scene as saved: a Canvas, the two prefabs and the GameObject with IntegrationManager and its inspector values.
	public static IntegrationManager Build()
	{
		Application.productName = "Example Game";
		Application.identifier = "com.example.game";

		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<Canvas>();

		// The dialog is built apart from the canvas. Its Text fields refer to its own children,
		// and Object.Instantiate redirects such references to the copies, so a clone's fields
		// point into the clone rather than back at this object.
		GameObject dialog = new GameObject("DialogBox");
		DialogBox box = dialog.AddComponent<DialogBox>();
		box.Heading = AddText(dialog, "Heading");
		box.Instruction = AddText(dialog, "Instruction");
		box.PositiveButtonText = AddText(AddChild(dialog, "PositiveButton"), "Text");
		// The negative button is kept as a GameObject so SetPopUpDetails can hide it, and Shows
		// prints its text only while it is active.
		box.NegativeButton = AddChild(dialog, "NegativeButton");
		box.NegativeButtonText = AddText(box.NegativeButton, "Text");

		GameObject loading = new GameObject("Loading");
		loading.AddComponent<Loading_>();

		// AddComponent runs any Awake at once, before the values below are set; the Start that
		// Play sends comes after all of them.
		IntegrationManager manager = new GameObject("IntegrationManager").AddComponent<IntegrationManager>();
		manager.ShowDialog = true;
		manager.CanvasObj = canvas;
		manager.DialogBox = dialog;
		manager.Loading = loading;
		manager.hasAnalytics = true;
		manager.hasGoogleMobileAds = true;
		manager.hasUnityAds = true;
		manager.hasChartboostAds = true;
		manager.hasInappPurchases = true;
		manager._Platform = IntegrationManager.Platform.Android;
		manager._googleMobileAdsAndroid = new IntegrationManager.GoogleMobileAdsAndroid();
		manager._googleMobileAdsAndroid.AdmobBannerID = "ca-app-pub-0000000000000000/1111111111";
		manager._googleMobileAdsAndroid.AdmobInterstetialID = "ca-app-pub-0000000000000000/2222222222";
		manager.UnityTestAds = true;
		manager.UnityAdsIDs = "1234567";
		manager.AppID = "example-app-id";
		manager.AppSignature = "example-app-signature";
		manager.ShareType = IntegrationManager.typeOfSharing.Native_ScreenShot;
		manager.Description = "I am playing Example Game!";
		manager.ShareTexture = new Texture2D(512, 512, TextureFormat.RGB24, false);
		return manager;
	}

	static GameObject AddChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	static Text AddText(GameObject parent, string name)
	{
		return AddChild(parent, name).AddComponent<Text>();
	}

	// Play: Start, and a game's scripts subscribe to the callbacks.
	public static void Play(IntegrationManager manager)
	{
		// Start is sent before the two handlers below subscribe, so a callback raised during Start
		// reaches neither of them.
		manager.gameObject.SendMessage("Start");
		manager.OnRewardedVideoCallBack += (result, rewardType, value) => Console.WriteLine("Rewarded video: " + result + " " + rewardType + " " + value);
		manager.OnItemPurchased += (result, productId) => Console.WriteLine("Item purchased: " + result + " " + productId);
	}

	// A button press, "Method" or "Method:arg,arg": a public method of IntegrationManager, or else of the newest dialog.
	public static void Press(IntegrationManager manager, string press)
	{
		// Only the first colon splits, and the arguments split on commas.
		// ShowRewardedVideo:Lives,3 gives the name ShowRewardedVideo and the values Lives and 3,
		// while Method: with nothing after it gives one empty value.
		string[] parts = press.Split(new[] { ':' }, 2);
		string[] values = parts.Length > 1 ? parts[1].Split(',') : new string[0];
		// A name the manager has always wins. A dialog method such as OnPositiveButton is reached
		// only otherwise, and with no dialog the target is null.
		object target = manager.GetType().GetMethods().Any(m => m.Name == parts[0]) ? manager : NewestDialog(manager.GetCanvas());
		// Overloads with fewer string parameters are tried first, so Lives,3 reaches a typed
		// overload before a string one that would take any text.
		MethodInfo[] methods = target is null ? new MethodInfo[0] : target.GetType().GetMethods().Where(m => m.Name == parts[0])
			.OrderBy(m => m.GetParameters().Count(p => p.ParameterType == typeof(string))).ToArray();
		foreach (MethodInfo method in methods)
		{
			ParameterInfo[] parameters = method.GetParameters();
			// Two values fit a method with two required parameters and one optional one, but not a
			// method with three required parameters.
			if (values.Length > parameters.Length || values.Length < parameters.Count(p => !p.IsOptional))
				continue;
			object[] arguments;
			try
			{
				// Missing trailing arguments take their defaults, enums are parsed by name, and
				// other values go through ChangeType in the invariant culture. A value that fails
				// to convert throws, and the next overload is tried.
				arguments = parameters.Select((p, i) => i >= values.Length ? p.DefaultValue
					: p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, values[i])
					: Convert.ChangeType(values[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
			}
			catch (Exception)
			{
				continue;
			}
			// Only the first overload that converts runs. An exception from the method itself is
			// not caught and leaves Press wrapped in TargetInvocationException.
			object returned = method.Invoke(target, arguments);
			if (method.ReturnType != typeof(void))
				Console.WriteLine(parts[0] + ": " + returned);
			return;
		}
		Console.WriteLine("No button " + press);
	}

	static DialogBox NewestDialog(GameObject canvas)
	{
		// SetParent appends children, so the last child holding a DialogBox is the one added most
		// recently.
		for (int i = canvas.transform.childCount - 1; i >= 0; i--)
			if (canvas.transform.GetChild(i).gameObject.GetComponent<DialogBox>() is DialogBox box)
				return box;
		return null;
	}

	// What the canvas shows: a line for each child, with a dialog's heading, instruction and buttons.
	public static string Shows(GameObject canvas)
	{
		// A dialog child gives a line such as "  MyPopup: heading | instruction | [positive]",
		// with " [negative]" added only while the negative button is active; other children give
		// just their names.
		string shown = string.Empty;
		for (int i = 0; i < canvas.transform.childCount; i++)
		{
			GameObject child = canvas.transform.GetChild(i).gameObject;
			shown += "  " + child.name;
			if (child.GetComponent<DialogBox>() is DialogBox box)
				shown += ": " + box.Heading.text + " | " + box.Instruction.text + " | [" + box.PositiveButtonText.text + "]"
					+ (box.NegativeButton.activeSelf ? " [" + box.NegativeButtonText.text + "]" : string.Empty);
			shown += "\n";
		}
		return shown;
	}
}
