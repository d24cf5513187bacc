/*
 * Uploads one local file into a SharePoint Online document library, replacing any file of the same
 * name in the target folder. Credentials, site URL, library title and the two folder paths are
 * looked up by code in the parameter list, and the state string picks which folder is used. One
 * client context queues the requests and sends them in two or three ExecuteQuery round trips: load
 * the folder's files, delete a matching file if there is one, then add the new file. On success a
 * note is appended to the caller's list; any failure is logged and rethrown.
 */
using Entities.Models;
using log4net;
using Microsoft.SharePoint.Client;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;

namespace MellaVia.Utils
{


    public class SharePoint
    {

        public void UploadFilesToSharepoint(ILog log, List<Parameter> parameters, ref List<string> obs, string fileName, string state)
        {
            log.Info("Subida Sharepoint");
            // The OR adds TLS 1.2 to the process-wide allowed protocols and keeps any that are
            // already enabled.
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
            // Find returns null for a missing code, so reading Valor throws before the try block
            // and skips its error logging.
            string shareUser = parameters.Find(m => m.Codigo == "shareUser").Valor;
            string sharePass = parameters.Find(m => m.Codigo == "sharePass").Valor;
            string sharePointurl = parameters.Find(m => m.Codigo == "sharePointurl").Valor;
            string ShareLibrary = parameters.Find(m => m.Codigo == "ShareLibrary").Valor;
            string RutaUploadPending = parameters.Find(m => m.Codigo == "RutaUploadPending").Valor;
            string RutaUploadUnderReview = parameters.Find(m => m.Codigo == "RutaUploadUnderReview").Valor;
            // Only the exact state "To Pending Signature" selects the pending path; any other
            // value, including null, selects the under-review path.
            string rutafinal = state == "To Pending Signature" ? RutaUploadPending : RutaUploadUnderReview;
            SecureString securePassword = new SecureString();
            foreach (var ch in sharePass) { securePassword.AppendChar(ch); }
            SharePointOnlineCredentials cred = new SharePointOnlineCredentials(shareUser, securePassword);

            try
            {
                log.Info("Subiendo archivo " + fileName);
                using (ClientContext cciService = new ClientContext(sharePointurl))
                {
                    cciService.Credentials = cred;
                    Web cciWeb = cciService.Web;
                    cciService.RequestTimeout = -1;
                    FileCreationInformation newFile = new FileCreationInformation();
                    // The whole file is read into memory, and this buffer becomes the upload body.
                    byte[] FileContent = System.IO.File.ReadAllBytes(fileName);
                    newFile.ContentStream = new MemoryStream(FileContent);
                    // Only the bare file name is kept, so the target is relative to the folder it
                    // is added to.
                    newFile.Url = Path.GetFileName(fileName);
                    List documentsList = cciWeb.Lists.GetByTitle(ShareLibrary);
                    // Adding the folder and calling Update are only queued until ExecuteQuery;
                    // loading Files lets the loop below compare names.
                    var folderToUse = documentsList.RootFolder.Folders.Add(rutafinal);
                    folderToUse.Update();
                    cciService.Load(documentsList);
                    cciService.Load(folderToUse.Files);
                    cciService.ExecuteQuery();

                    /// Se elimina el archivo en sharepoint si existe
                    foreach (Microsoft.SharePoint.Client.File f in folderToUse.Files)
                    {
                        // This is a case-sensitive string match, and the break means only the
                        // first match is deleted.
                        if (f.Name == Path.GetFileName(fileName))
                        {
                            f.DeleteObject();
                            cciService.ExecuteQuery();
                            log.Info("Archivo eliminado de la ruta " + sharePointurl + ShareLibrary + "/" + rutafinal);
                            break;
                        }
                    }

                    /// Se sube el nuevo archivo actualizado en sharepoint
                    Microsoft.SharePoint.Client.File uploadFile = folderToUse.Files.Add(newFile);
                    cciService.Load(documentsList);
                    cciService.Load(uploadFile);
                    cciService.ExecuteQuery();
                    log.Info("Archivo subido en el ruta " + sharePointurl + ShareLibrary + "/" + rutafinal);
                    obs.Add("Upload File to Sharepoint");
                }
            }
            catch (Exception e)
            {
                log.Error("Error subir archivo en sharepoint en archivo:" + fileName + " -> " + e.Message);
                throw e;
            }
        }
    }

}
