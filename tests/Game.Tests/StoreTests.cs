using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using UnityEngine;
using Xunit;

// The store (J38) and the SDK login scene (J5): a medal pack bought in the shop goes to the store, which answers unpaid
// off Android; the game-server stand-in refuses an order that the store did not take. A purchase that the test itself
// marks paid (as the pay SDK's answer, and in the server's payment check) is validated by the server, which gives the
// medals. The Login scene waits for the SDK, which is not there.
[Collection("Engine")]
public class StoreTests : IDisposable {
	/// <summary>
	/// Each test instance has its own folder, with client and server data under it, and Dispose
	/// deletes it.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "store-tests-" + Guid.NewGuid().ToString("N"));
	Process server;
	Assembly serverInProcess;

	public StoreTests() {
		Host.Reset();
		Host.SetDataPath(Path.Combine(folder, "client"));
		GVar.Clean();
		Scenes.RegisterAll();
	}

	public void Dispose() {
		NetClient.Reset();
		Host.Reset();
		GVar.Clean();
		// GameServer.Stop is static and is reached through reflection on the assembly this test
		// loaded.
		if (serverInProcess != null)
			serverInProcess.GetType("GameServer").GetMethod("Stop").Invoke(null, null);
		if (server != null && !server.HasExited) {
			server.Kill();
			server.WaitForExit();
		}
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	// The server stand-in run in the test's own process, with its own copies of the game's assemblies (its GVar and engine
	// apart from the client's), so that the test can mark an order paid in its payment check; waits until it listens.
	void StartServerInProcess() {
		string path = Path.Combine(AppContext.BaseDirectory, "GameServer.dll");
		// The server assembly is loaded into its own AssemblyLoadContext, so its static state is
		// separate from the client's in this same process.
		serverInProcess = new ServerContext(path).LoadFromAssemblyPath(path);
		MethodInfo main = serverInProcess.GetType("GameServer").GetMethod("Main");
		string[] args = { "--data", Path.Combine(folder, "server") };
		// Main blocks, so it runs on a background thread that never keeps the test process alive.
		// The TargetInvocationException thrown when it ends is swallowed.
		new Thread(() => {
			try { main.Invoke(null, new object[] { args }); } catch (TargetInvocationException) { }
		}) { IsBackground = true }.Start();
		BattleTests.WaitFor(() => {
			try {
				using (new TcpClient("127.0.0.1", 10001))
					return true;
			}
			catch (SocketException) {
				return false;
			}
		}, 10f);
	}

	void MarkPaid(string orderId) {
		// This must reach the Accounts type in the server's load context, because the client's
		// copy is a different type with its own state.
		serverInProcess.GetType("Accounts").GetMethod("MarkPaid").Invoke(null, new object[] { orderId });
	}

	class ServerContext : AssemblyLoadContext {
		readonly AssemblyDependencyResolver resolver;

		public ServerContext(string path) {
			resolver = new AssemblyDependencyResolver(path);
		}

		protected override Assembly Load(AssemblyName name) {
			string path = resolver.ResolveAssemblyToPath(name);
			// Returning null leaves a name the resolver does not know to the default context.
			return path != null ? LoadFromAssemblyPath(path) : null;
		}
	}

	static int Medals { get { return GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals); } }

	// What the game writes to its log while the action runs.
	static string Log(Action action) {
		// The finally restores the console even if the action throws. Anything else writing to the
		// console meanwhile is captured too.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			action();
		}
		finally {
			Console.SetOut(console);
		}
		return log.ToString();
	}

	[Fact]
	public void AMedalPackBoughtInTheShopEndsUnpaid() {
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
		BattleTests.PlayOnServer("gus");
		int medals = Medals;

		Program.Run("send ShopSubMenu BuyMedalsButtonClicked");
		string log = Log(() => {
			Program.Run("send MedalPack3 OnClick");
			Host.RunFrames(3);
		});

		// Off Android the store answers with a logged failure. The client must not be left waiting
		// on a purchase.
		Assert.Contains("Purchase failed because: ", log);
		Assert.False(IAPAgent.IsPurchaseHappening());
		Assert.False(NetClient.waitingForInAppPurchase);
		// Two real seconds give a late grant time to show before medals are compared.
		Program.RunRealSeconds(2f);
		Assert.Equal(medals, Medals);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void APaidPurchaseIsValidatedByTheServerAndGivesItsMedals() {
		StartServerInProcess();
		BattleTests.PlayOnServer("hal");
		int medals = Medals;
		// The order is marked paid before the SDK's answer arrives, so the server's payment check
		// finds it.
		MarkPaid("order-1001");

		// the pay SDK's answer for a paid order (result 0), as its Java side sends it to the PaySDK object
		new GameObject("PaySDK").AddComponent<PaySDK>().onPayResult("0|1001|order-1001|Medal2");
		// Medals are unchanged right after the answer; they arrive only once the server has
		// replied.
		Assert.Equal(medals, Medals);
		BattleTests.WaitFor(() => Medals != medals, 10f);
		Host.RunFrames(2);

		Assert.Equal(medals + GVar.Instance.GetMedalsAmountWithIapBundleId("Medal2"), Medals);
		// "{}" is an empty PayList: the order has left the client's pending list.
		Assert.Equal("{}", PlayerPrefs.GetString("PayList"));
	}

	[Fact]
	public void AnOrderTheStoreDidNotTakeIsRefusedByTheServer() {
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
		BattleTests.PlayOnServer("jo");
		int medals = Medals;

		// the pay SDK's answer "paid" for an order that nobody paid for: the client keeps it and sends it on
		new GameObject("PaySDK").AddComponent<PaySDK>().onPayResult("0|1003|order-1003|Medal2");
		// Right after the answer, the order is still pending in PayList until the server replies.
		Assert.NotEqual("{}", PlayerPrefs.GetString("PayList"));
		BattleTests.WaitFor(() => PlayerPrefs.GetString("PayList") == "{}", 10f);
		Program.RunRealSeconds(1f);

		Assert.Equal("{}", PlayerPrefs.GetString("PayList"));
		Assert.Equal(medals, Medals);
		// A refused order leaves no orders.txt in the server's data.
		Assert.False(File.Exists(Path.Combine(folder, "server", "orders.txt")));
	}

	[Fact]
	public void AnOrderIsGrantedOnlyOnce() {
		StartServerInProcess();
		BattleTests.PlayOnServer("ida");
		PaySDK sdk = new GameObject("PaySDK").AddComponent<PaySDK>();
		int medals = Medals;
		MarkPaid("order-1002");
		sdk.onPayResult("0|1002|order-1002|Medal1");
		BattleTests.WaitFor(() => Medals != medals, 10f);
		// Medals are re-read after the first grant, so the repeat answer is compared against that
		// amount.
		medals = Medals;

		// the same order answered paid again: the server has granted it, the client drops it
		sdk.onPayResult("0|1002|order-1002|Medal1");
		BattleTests.WaitFor(() => PlayerPrefs.GetString("PayList") == "{}", 10f);
		Program.RunRealSeconds(1f);

		Assert.Equal("{}", PlayerPrefs.GetString("PayList"));
		Assert.Equal(medals, Medals);
	}

	// The Player started as the Android build starts, at the Login scene.
	[Fact]
	public void TheLoginSceneStaysOnItsScreenWithoutTheSdkAndItsExitDialogWorks() {
		Program.Start(new[] { Path.Combine(folder, "client"), "--login" });
		Host.RunSeconds(2f);
		Assert.Equal(Scenes.Login, Application.loadedLevelName);
		Assert.Equal(TextManager.GetText("NETGAME_WARNING"), GameObject.Find("Label - word").GetComponent<UILabel>().text);
		GameObject exitDialog = GameObject.Find("LoginLogic").GetComponent<LoginLogic>().dlgExit;
		Assert.False(exitDialog.activeSelf);

		// the login button: the SDK's sign-in is not there, the scene waits on its screen
		Program.Run("send btnLogin OnClick");
		Host.RunSeconds(2f);
		Assert.Equal(Scenes.Login, Application.loadedLevelName);

		// back opens the exit dialog, back again closes it, so does its close button; its exit button ends the game
		Host.PressKey(KeyCode.Escape);
		Host.RunFrames(2);
		Assert.True(exitDialog.activeSelf);
		Assert.Equal(TextManager.GetText("CONFIRM_EXIT_TOPIC").ToUpper(), exitDialog.transform.Find("Label - Topic").GetComponent<UILabel>().text);
		Host.PressKey(KeyCode.Escape);
		Host.RunFrames(2);
		Assert.False(exitDialog.activeSelf);
		Host.PressKey(KeyCode.Escape);
		Host.RunFrames(2);
		// The dialog is reopened first, so the close button is tested on an open dialog.
		Program.Run("send \"Button - Close\" OnClick");
		Assert.False(exitDialog.activeSelf);
		Host.PressKey(KeyCode.Escape);
		Host.RunFrames(2);
		Assert.True(exitDialog.activeSelf);
		Program.Run("send \"Button - Claim\" OnClick");
		Assert.True(Host.QuitRequested);
		Assert.Empty(Host.Exceptions);
	}
}
