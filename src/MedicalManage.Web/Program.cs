/*
 * Self-hosts the Web API: an HttpListener takes raw HTTP requests on the given prefix and forwards
 * each one to an in-memory HttpServer through HttpClient, then copies the status, content type and
 * body back to the caller. Requests are handled one at a time on the main thread, and the loop
 * runs until the process ends.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace MedicalManage.Web
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The first argument replaces the default prefix, and HttpListener requires a prefix
            // that ends in a slash.
            var url = args.Length > 0 ? args[0] : "http://localhost:8080/";
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            var server = new HttpClient(new HttpServer(config));
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Console.WriteLine("正在监听 " + url);
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    // Only the method, URL, body and Content-Type are carried over; other request
                    // headers are not forwarded.
                    var request = new HttpRequestMessage(new HttpMethod(context.Request.HttpMethod), context.Request.Url);
                    request.Content = new StreamContent(context.Request.InputStream);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", context.Request.ContentType);
                    var response = server.SendAsync(request).Result;
                    context.Response.StatusCode = (int)response.StatusCode;
                    if (response.Content != null)
                    {
                        context.Response.ContentType = response.Content.Headers.ContentType?.ToString();
                        response.Content.CopyToAsync(context.Response.OutputStream).Wait();
                    }
                    context.Response.Close();
                }
                catch
                {
                    // Any failure while forwarding drops the connection instead of sending an
                    // error status.
                    context.Response.Abort();
                }
            }
        }
    }
}
