// Stand-in for the web services the console calls (the robot service and the Autotask service):
// serves them over HTTP on 127.0.0.1.
using System;
using System.Collections;
using System.Net;
using System.Threading;

namespace ProXServer
{
	/// <summary>
	/// A web service of the stand-in, served at its path (e.g. "/robot"). Every class of this
	/// assembly that implements it is served once the host starts.
	/// </summary>
	public interface IHttpService
	{
		string Path { get; }
		void Handle(HttpListenerContext context);
	}

	public class HttpHost : IDisposable
	{
		private HttpListener _listener = new HttpListener();
		private Hashtable _services = new Hashtable();

		public HttpHost(int port)
		{
			foreach (Type type in typeof(HttpHost).Assembly.GetTypes())
			{
				if (type.IsClass && !type.IsAbstract && typeof(IHttpService).IsAssignableFrom(type))
				{
					IHttpService service = (IHttpService)Activator.CreateInstance(type);
					_services[service.Path.TrimEnd('/').ToLowerInvariant()] = service;
				}
			}
			_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			_listener.Start();
			Thread t = new Thread(new ThreadStart(Serve));
			t.Name = "ProXServer http";
			t.IsBackground = true;
			t.Start();
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = _listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(new WaitCallback(Dispatch), context);
			}
		}

		private void Dispatch(object state)
		{
			HttpListenerContext context = (HttpListenerContext)state;
			try
			{
				IHttpService service = (IHttpService)_services[context.Request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant()];
				if (service == null)
					context.Response.StatusCode = 404;
				else
					service.Handle(context);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				context.Response.StatusCode = 500;
			}
			finally
			{
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			_listener.Close();
		}
	}
}
