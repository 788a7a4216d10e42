/*
 * Base of every test class. Its constructor also restores the ad, purchase and download switches
 * that tests change, and its helpers build tagged, parented or hidden objects the way a scene
 * would. Tests run one at a time because they share Engine and these static switches.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using OnePF;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine, composes the few objects that it needs as a scene
/// would, and plays the engine's part.
/// </summary>
public abstract class SceneTest
{
	/// <summary>
	/// Base address of the single promotion server, started on the first ServePromotions call and
	/// reused after it.
	/// </summary>
	static string server;

	protected SceneTest ()
	{
		Engine.Reset ();
		Environment.SetEnvironmentVariable ("WWW_SERVER", null);
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Finished;
		Vungle.adAvailable = Vungle.completedView = true;
		OpenIAB.paysForTest = false;
	}

	protected static GameObject Make (string name, string tag = "Untagged", GameObject parent = null)
	{
		GameObject made = new GameObject (name) { tag = tag };
		made.transform.parent = parent == null ? null : parent.transform;
		return made;
	}

	protected static GameObject Hidden (string name)
	{
		GameObject made = new GameObject (name);
		// The object is switched off before any component is added, so it begins inactive.
		made.SetActive (false);
		return made;
	}

	/// <summary>Serves the promotion files of stubs/www on 127.0.0.1 and points WWW_SERVER at it.</summary>
	protected static void ServePromotions ()
	{
		if (server == null) {
			// Port 0 lets the OS choose a free port, which is read and then released for
			// HttpListener to take.
			TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop ();
			HttpListener listener = new HttpListener ();
			listener.Prefixes.Add (server);
			listener.Start ();
			new Thread (() => {
				while (true) {
					HttpListenerContext context = listener.GetContext ();
					// The request path is mapped into the www folder beside the test binaries; any
					// file not found there gets a 404.
					string file = Path.Combine (AppContext.BaseDirectory, "www" + context.Request.Url.AbsolutePath);
					if (File.Exists (file))
						context.Response.OutputStream.Write (File.ReadAllBytes (file));
					else
						context.Response.StatusCode = 404;
					context.Response.Close ();
				}
			}) { IsBackground = true }.Start ();
		}
		// This is set on every call because the constructor clears WWW_SERVER before each test.
		Environment.SetEnvironmentVariable ("WWW_SERVER", server);
	}
}
