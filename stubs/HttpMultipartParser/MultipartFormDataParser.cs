// Stand-in for the HttpMultipartParser package, which the NuGet registry here does not serve.
// Only what Service1 calls; the parsing itself is handed on to Microsoft.AspNetCore.WebUtilities' MultipartReader.
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Net.Http.Headers;

namespace HttpMultipartParser
{
    /// <summary>
    /// This stub carries only the part's name, file name and data, while the package's FilePart
    /// also has the part's content type and content disposition.
    /// </summary>
    public class FilePart
    {
        public string Name { get; set; }
        public string FileName { get; set; }
        public Stream Data { get; set; }
    }

    public class MultipartFormDataParser
    {
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();

        public List<FilePart> Files { get; } = new List<FilePart>();

        public string GetParameterValue(string name)
        {
            string value;
            return parameters.TryGetValue(name, out value) ? value : null;
        }

        // The boundary is read off the body's first line, as the caller hands on no Content-Type.
        public static MultipartFormDataParser Parse(Stream stream)
        {
            MemoryStream body = new MemoryStream();
            stream.CopyTo(body);
            body.Position = 0;
            string firstLine = new StreamReader(body, Encoding.ASCII).ReadLine() ?? "";
            body.Position = 0;
            MultipartFormDataParser parser = new MultipartFormDataParser();
            MultipartReader reader = new MultipartReader(firstLine.Substring(2), body);
            MultipartSection section;
            while ((section = reader.ReadNextSectionAsync().GetAwaiter().GetResult()) != null)
            {
                ContentDispositionHeaderValue disposition = ContentDispositionHeaderValue.Parse(section.ContentDisposition);
                MemoryStream data = new MemoryStream();
                section.Body.CopyTo(data);
                data.Position = 0;
                string name = HeaderUtilities.RemoveQuotes(disposition.Name).Value;
                if (disposition.FileName.HasValue)
                    parser.Files.Add(new FilePart { Name = name, FileName = HeaderUtilities.RemoveQuotes(disposition.FileName).Value, Data = data });
                else
                    parser.parameters[name] = Encoding.UTF8.GetString(data.ToArray());
            }
            return parser;
        }
    }
}
