/*
 * Performs HTTP GET or POST requests and turns the answer into a stream, bytes, a file, a string,
 * an image, a JSON object or a Bing map image. Every reader goes through UseStream, which calls
 * GetStream. GetStream clears the last error and status, builds a fresh HttpClient, lets
 * Requesting handlers adjust it, and records StatusCode and Exception instead of throwing. Callers
 * set Uri, and optionally PostContent, HostName and Timeout, before a call, then check Exception
 * or a null result.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Core.Drawing;
using Core.Exceptions;
using Core.Extensions;
using Core.IO;
using Core.Models;
using Core.Models.Bing;

namespace Core.Networking;

public class WebRequestor
{
	/// <summary>
	/// Default target for new requestors, and the base that GetSoftwareVersions resolves its
	/// relative path against.
	/// </summary>
	public static Uri BaseUri { get; } = new(Constants.WebUrl, UriKind.Absolute);

	private Exception? _exception;

	private HttpStatusCode _statusCode;

	public Encoding Encoding { get; set; } = Encoding.UTF8;

	public string? HostName { get; set; }

	/// <summary>
	/// When set, GetStream sends a POST with this body instead of a GET, and it stays set for later
	/// calls on the same instance.
	/// </summary>
	public FormUrlEncodedContent? PostContent { get; set; }

	public event Action<WebRequestor, HttpClient>? Requesting;

	public Uri Uri { get; set; } = BaseUri;

	/// <summary>
	/// Timeout in milliseconds; zero keeps HttpClient's default, which also bounds the wait in
	/// GetStream.
	/// </summary>
	public uint Timeout { get; set; }

	public WebRequestor()
	{
	}

	public WebRequestor(Uri uri)
	{
		Uri = uri;
	}

	public WebRequestor(string url)
		: this(new Uri(url))
	{
	}

	/// <summary>
	/// Returns null, not an empty stream, when the answer has no bytes or the request fails.
	/// </summary>
	public MemoryStream? Download()
	{
		MemoryStream? memoryStream = null;

		UseStream(inputStream =>
		{
			List<byte[]> chunks = new();
			byte[] buffer = new byte[4096];
			var totalBytes = 0;
			int numberBytes;

			// Read may return fewer than 4096 bytes before the end, so each chunk is trimmed to
			// the count read and a new buffer is taken. For example, 5000 bytes arriving as 4096
			// and 904 give two chunks and totalBytes 5000.
			while ((numberBytes = inputStream.Read(buffer, 0, 4096)) > 0)
			{
				Array.Resize(ref buffer, numberBytes);
				totalBytes += numberBytes;
				chunks.Add(buffer);
				buffer = new byte[4096];
			}
			if (totalBytes > 0)
			{
				var bytes = new byte[totalBytes];
				var offset = 0;

				// Copies the chunks in arrival order into one array, which the MemoryStream wraps
				// from position 0.
				chunks.Enum(chunk =>
				{
					Array.Copy(chunk, 0, bytes, offset, chunk.Length);
					offset += chunk.Length;
				});

				memoryStream = new MemoryStream(bytes);
			}
		});

		return memoryStream;
	}

	public bool DownloadFile(string fileName)
	{
		var success = false;

		UseStream(inputStream =>
		{
			// FileMode.Create overwrites an existing file. If the copy throws, success stays false
			// and UseStream stores the exception.
			using (var stream = new FileStream(fileName, FileMode.Create))
			{
				inputStream.CopyTo(stream);
				success = true;
			}
		});

		return success;
	}

	public Exception? Exception
	{
		get => _exception;
		private set
		{
			// The change event fires only when Utility.SetValue returns true.
			if (Utility.SetValue(ref _exception, value))
			{
				ExceptionChanged?.Invoke(this);
			}
		}
	}

	public event Action<WebRequestor> ExceptionChanged;

	/// <summary>
	/// Makes two requests on this instance. The first uses the map URL with mapMetadata=1 to get
	/// JSON describing the area the server actually draws; the second fetches the image itself.
	/// Failures are stored in Exception and null is returned.
	/// </summary>
	public MapImage? GetBingMapImage(string bingApiKey, LatitudeLongitudeArea area, Size imageSize, MapImage.MapTypes mapType = MapImage.MapTypes.Road, bool useHttps = true)
	{
		MapImage? mapImage = null;
		var protocol = "http";

		if (useHttps)
		{
			protocol += "s";
		}

		var url = $"{protocol}://dev.virtualearth.net/REST/v1/Imagery/Map/{mapType}?mapArea={area}&mapSize={imageSize.Width},{imageSize.Height}&mapLayer=BaseMap&key={bingApiKey}";

		Uri = new Uri(url + "&mapMetadata=1");
		// A null here means the network or parse failure is already recorded in Exception.
		if (GetObject<Response>() is Response response)
		{
			if (response.StatusCode != 200)
			{
				Exception = new Exception(response.StatusDescription);
			}
			else if (!response.ResourceSets.IsValid() || !response.ResourceSets[0].Resources.IsValid())
			{
				Exception = new AppException("Invalid response received from Bing Map server.");
			}
			else
			{
				try
				{
					var boundingBox = response.ResourceSets[0].Resources[0].BoundingBox;
					// The four values go to LatitudeLongitudeArea in the order received, replacing
					// the requested area so the MapImage matches the drawn image.
					if (!boundingBox.IsValid() || boundingBox.Length != 4)
					{
						Exception = new AppException("Invalid bounding box response received from Bing Map server. The map area is likely too small to display.");
					}
					else
					{
						area = new LatitudeLongitudeArea(boundingBox[0], boundingBox[1], boundingBox[2], boundingBox[3]);

						// Uri is left pointing at the image URL after this call.
						Uri = new Uri(url);
						if (GetImage() is Image image)
						{
							mapImage = new MapImage(image, area, mapType);
						}
					}
				}
				catch (Exception exception)
				{
					Exception = exception;
				}
			}
		}

		return mapImage;
	}

	public Image? GetImage()
	{
		Image? image = null;

		UseStream(stream =>
		{
			// The image reads from its stream for as long as it lives, so it gets a copy that
			// UseStream does not dispose.
			var memoryStream = new MemoryStream();
			stream.CopyTo(memoryStream);
			image = Image.FromStream(memoryStream);
		});

		return image;
	}

	public OAuthAccessToken? GetOAuthAccessToken()
		=> GetObject<OAuthAccessToken>();

	public T? GetObject<T>()
	{
		// A local function gives one delegate instance, so the handler that was added is the one
		// removed.
		void addAccept(WebRequestor r, HttpClient client)
		{
			client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
		}

		T? result = default;
		// The Accept header is added only for this request; removing the handler keeps later calls
		// on this instance free of it.
		Requesting += addAccept;

		UseStream(stream => result = Serializer.FromStream<T>(stream));
		Requesting -= addAccept;

		return result;
	}

	public SoftwareVersionModels? GetSoftwareVersions()
	{
		// Resolved as a relative reference, so the path replaces BaseUri's last segment unless
		// that URL ends with '/'.
		Uri = new Uri(BaseUri, "Software/" + AppInfo.TitleLetters + ".json");

		return GetObject<SoftwareVersionModels>();
	}

	/// <summary>
	/// These overloads discard the content length and media type.
	/// </summary>
	public Stream? GetStream()
		=> GetStream(out uint _, out string? _);

	public Stream? GetStream(out uint contentLength)
		=> GetStream(out contentLength, out string? _);

	public Stream? GetStream(out uint contentLength, out string? contentType)
	{
		// Out parameters can't be set inside the callback, so the answer's values wait here.
		uint length = 0;
		string? type = null;
		ResetState();

		Stream? stream = null;

		UseTls(() =>
		{
			try
			{
				// A new client per call means Requesting handlers and HostName affect only this
				// request's headers.
				var client = new HttpClient();

				if (Timeout > 0)
				{
					client.Timeout = TimeSpan.FromMilliseconds(Timeout.SafeInt());
				}
				client.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue(AppInfo.Title, AppInfo.Version.ToString()));
#pragma warning disable 8602, 8618
				if (HostName != null)
				{
					client.DefaultRequestHeaders.Host = HostName;
				}
#pragma warning restore 8602, 8618
				// Handlers, such as the Accept header from GetObject, run after the built-in
				// headers and before sending.
				Requesting?.Invoke(this, client);

				// Task.Run wraps the async call so the wait below can block synchronously with a
				// limit.
				var task = PostContent != null ? Task.Run(() => client.PostAsync(Uri, PostContent)) : Task.Run(() => client.GetAsync(Uri));

				// A faulted request makes the wait or the Result read throw; the catch records the
				// exception and stream stays null.
				task.Wait(client.Timeout);
				StatusCode = task.Result.StatusCode;
				Exception = task.Exception;
				if (task.Result.IsSuccessStatusCode)
				{
					stream = task.Result.Content.ReadAsStream();
					// A missing Content-Length header gives 0.
					length = (uint)(task.Result.Content.Headers.ContentLength ?? 0);
					type = task.Result.Content.Headers.ContentType?.MediaType;
				}
				else if (Exception == null)
				{
					// A non-success status with no fault still sets an error; a 404, for example,
					// yields a message ending in its reason phrase.
					Exception = new AppException("The request for content from the web failed. Details: " + task.Result.ReasonPhrase);
				}
			}
			catch (Exception exception)
			{
				Exception = exception;
			}
		});

		// Copied out after UseTls returns; they stay 0 and null unless the status was a success.
		contentLength = length;
		contentType = type;
		return stream;
	}

	public string? GetString()
	{
		string? result = null;

		UseStream(stream =>
		{
			// Disposing the reader also disposes the response stream, ahead of UseStream's own
			// using.
			using (var reader = new StreamReader(stream, Encoding))
			{
				result = reader.ReadToEnd();
				Utility.StringOrNull(ref result);
			}
		});

		return result;
	}

	public bool LaunchBrowser()
	{
		ResetState();

		// The shell opens Uri with its registered handler, such as the default browser for http
		// links; a failed start returns false with the exception recorded.
		var info = new ProcessStartInfo { FileName = Uri.ToString(), UseShellExecute = true };

		try
		{
			Process.Start(info);
		}
		catch (Exception exception)
		{
			Exception = exception;
		}

		return Exception == null;
	}

	/// <summary>
	/// RequestAccess passes names and values alternately, and Utility.StringsToDictionary turns
	/// them into the form body.
	/// </summary>
	public void PostContentFromParms(params string[] parms)
		=> PostContent = new FormUrlEncodedContent(Utility.StringsToDictionary(parms));

	private void ResetState()
	{
		Exception = null;
		StatusCode = HttpStatusCode.OK;
	}

	public HttpStatusCode StatusCode
	{
		get => _statusCode;
		private set
		{
			if (Utility.SetValue(ref _statusCode, value))
			{
				StatusCodeChanged?.Invoke(this);
			}
		}
	}

	public event Action<WebRequestor> StatusCodeChanged;

	/// <summary>
	/// The response stream is disposed when this returns, so callbacks must copy anything they
	/// keep, as GetImage does. A callback exception is stored in Exception and gives false. A null
	/// stream gives false without calling back.
	/// </summary>
	public bool UseStream(Action<Stream> callback)
	{
		var success = false;

		using (Stream? stream = GetStream())
		{
			if (stream != null)
			{
				try
				{
					callback(stream);
					success = true;
				}
				catch (Exception exception)
				{
					Exception = exception;
				}
			}

			return success;
		}
	}

	/// <summary>
	/// Turns on Expect100Continue and adds TLS 1.2 to the process-wide ServicePointManager settings
	/// around callback, then restores the old values.
	/// </summary>
	public static void UseTls(Action callback)
	{
		var tried = false;
		var restoreExpect = ServicePointManager.Expect100Continue;
		var restoreProtocol = ServicePointManager.SecurityProtocol;

		// If changing the settings throws before tried is set, callback runs once with the
		// settings unchanged. An exception from callback itself is rethrown, not retried.
		try
		{
			ServicePointManager.Expect100Continue = true;
			ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
			tried = true;
			callback();
		}
		catch
		{
			if (tried)
			{
				throw;
			}

			callback();
		}
		finally
		{
			// Restoring runs even when callback throws, and it runs inside Utility.Try.
			Utility.Try(() =>
			{
				ServicePointManager.Expect100Continue = restoreExpect;
				ServicePointManager.SecurityProtocol = restoreProtocol;
			});
		}
	}
}
