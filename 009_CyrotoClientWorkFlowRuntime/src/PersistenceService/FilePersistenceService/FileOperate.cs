/*
 * Stores workflow activity state as one file per GUID in a longdata folder beside the running
 * assembly. Save deletes any existing file and writes a fresh one with the activity's own
 * serializer, Load deserializes that file back, and Unlock opens the file, which fails if it is
 * absent, and resets its attributes to Normal. Each method closes its stream in a finally block,
 * so the handle is released even when serialization throws.
 */
using System;
using System.Data.SqlClient;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime.Hosting;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel.Compiler;
using System.Reflection;
using System.Workflow.Runtime.Tracking;
using System.Diagnostics;
using System.IO;

namespace Cyroto.Client.WorkFlowRuntime.PersistenceService.FilePersistenceService
{ 
    public class FileOperate
    {
        /// <summary>
        /// Computed once, when the class is first used: for an assembly at C:\svc\bin\x.dll this
        /// yields C:\svc\bin\longdata\. The folder is not created here, so if it is missing the
        /// FileStream calls fail.
        /// </summary>
        private static string FileName = Assembly.GetExecutingAssembly().Location.Substring(0, Assembly.GetExecutingAssembly().Location.LastIndexOf("\\")) + "\\longdata\\";

        public static void Save(Activity rootActivity, Guid id, bool unlock)
        {
            FileStream Stream = null;
            string path = FileName + id.ToString();
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                // CreateNew succeeds because any old file was just deleted, and FileShare.None
                // keeps other readers out until the write finishes.
                Stream = new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.None);                 
                rootActivity.Save(Stream);
                
            }catch
            {
                throw;
                
            }
            finally
            {
                if (Stream != null)
                    Stream.Close();
            }

        }

        public static object Load(Guid id, Activity outerActivity)
        {
            FileStream Stream = null;

            try
            {
                string path = FileName + id.ToString();
               
                    Stream = new FileStream(path,FileMode.Open,FileAccess.Read,FileShare.Read);                  
                  
                    Stream.Seek(0, SeekOrigin.Begin);
                    // outerActivity is null for a root instance and is the enclosing scope when a
                    // completed context activity is loaded.
                    return Activity.Load(Stream, outerActivity);
                
            }
            finally
            {
                if (Stream != null)
                    Stream.Close();
            }
        }


        public static void Unlock(Guid id)
        {
            FileStream Stream = null;
            try
            {
                string path = FileName + id.ToString();
                Stream = new FileStream(path,FileMode.Open);
              
                File.SetAttributes(path, FileAttributes.Normal);
            }
            finally
            {
                if (Stream != null)
                    Stream.Close();
            }
        }

    }
}
