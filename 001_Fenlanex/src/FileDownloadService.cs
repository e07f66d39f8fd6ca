/*
 * Downloads a file over HTTP into memory and reports completion through an event instead of a
 * return value. CreateAndSavePdf starts the download, and DownloadPdfAsync fills PdfBytes before
 * raising the event, so handlers can read the bytes. Every outcome, success or failure, goes
 * through SetViewModelEventArg.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    /// <summary>
    /// Downloads a PDF into PdfBytes and reports through OpeartaionEvent with operation 1; Result
    /// is 0 on success and 1 on failure.
    /// </summary>
    public class FileDownloadService
    {
        public byte[] PdfBytes { get; set; }
        public event EventHandler<OperationEventArgs> OpeartaionEvent;

        private async Task DownloadPdfAsync(string pdfUrl)
        {
            // A new client per download with a 15-second timeout; a timeout throws and ends in the
            // catch below.
            var client = new HttpClient
            {
                Timeout = TimeSpan.FromSeconds(15),
            };
            try
            {
                using (var httpResponse = await client.GetAsync(pdfUrl))
                {
                    if (httpResponse.StatusCode == HttpStatusCode.OK)
                    {
                        PdfBytes = await httpResponse.Content.ReadAsByteArrayAsync();
                        // PdfBytes is set before the event is raised, so a handler reading it sees
                        // the new bytes.
                        SetViewModelEventArg("", 1, 0);
                    }
                    else
                    {
                        // Any non-200 status reports Result 1; PdfBytes keeps whatever a previous
                        // download left.
                        SetViewModelEventArg("Url is Invalid", 1, 1);
                    }
                }
            }
            catch (Exception)
            {
                // Covers malformed URLs, network errors and timeouts with the same message as a
                // bad status.
                SetViewModelEventArg("Url is Invalid", 1, 1);
            }
        }
        private async Task GetPdfbytesAsync(string Url)
        {
            await DownloadPdfAsync(Url);
        }

        /// <summary>
        /// The download is started but not awaited, so the result arrives only through
        /// OpeartaionEvent.
        /// </summary>
        public void CreateAndSavePdf(string Url)
        {
            Console.WriteLine(GetPdfbytesAsync(Url));
        }

        private void SetViewModelEventArg(string message, int operationValue, int result)
        {
            var operationEventArgs = new OperationEventArgs()
            {
                Message = message,
                Opeartaion = operationValue,
                Result = result
            };
            // Raised synchronously on the thread that finished the download.
            OpeartaionEvent(this, operationEventArgs);
        }

    }
}
