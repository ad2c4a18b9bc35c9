/*
 * Saves the CipherTransform state to a file, either as raw bytes or as a text report, after
 * temporarily rewriting six of its string properties against the destination path. A finally block
 * puts every rewritten property back, so the object keeps its in-memory values whether the write
 * succeeds or throws.
 */
namespace pLdwZPwK1eRUE1aNPf
{
    using System.Windows.Forms;
    
    internal sealed partial class LicenseCore
    {
        internal sealed partial class CipherTransform
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Save(string path, bool asBinary)
            {
                string dataPath, title, author2, backupPath, signaturePath, content;
                byte[] bytes;
                System.IO.FileStream stream;

                dataPath = DataPath;
                title = Title;
                author2 = Author2;
                backupPath = BackupPath;
                signaturePath = SignaturePath;
                // Content is trimmed before the snapshot, so the finally block restores the
                // trimmed text, not the caller's original.
                Content = (string)TrimText(Content);
                content = Content;

                try
                {
                    // DataPath, Title and Content are tested with Length and so must be non-null;
                    // the other three go through GetTextLength. Only non-empty values are passed
                    // to MakeRelativeToBase with the destination path.
                    if (DataPath.Length > 0)
                    {
                        DataPath = MakeRelativeToBase(path, DataPath);
                    }

                    if (Title.Length > 0)
                    {
                        Title = MakeRelativeToBase(path, Title);
                    }

                    if (GetTextLength(Author2) > 0)
                    {
                        Author2 = MakeRelativeToBase(path, Author2);
                    }

                    if (GetTextLength(BackupPath) > 0)
                    {
                        BackupPath = MakeRelativeToBase(path, BackupPath);
                    }

                    if (Content.Length > 0)
                    {
                        Content = MakeRelativeToBase(path, Content);
                    }

                    if (GetTextLength(SignaturePath) > 0)
                    {
                        SignaturePath = MakeRelativeToBase(path, SignaturePath);
                    }

                    if (asBinary)
                    {
                        // SaveToBytes runs after the rewrites, so the written bytes carry the
                        // rewritten values; FileMode.Create replaces any existing file.
                        bytes = SaveToBytes();
                        stream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                        try
                        {
                            WriteStream(stream, bytes, 0, bytes.Length);
                        }
                        finally
                        {
                            // Closes the stream even when the write throws.
                            CloseStream(stream);
                        }
                    }
                    else
                    {
                        // Text mode writes the output of BuildReport(false, false) through
                        // SavePayload instead of opening a stream here.
                        SavePayload(BuildReport(false, false), path);
                    }
                }
                finally
                {
                    DataPath = dataPath;
                    Title = title;
                    SignaturePath = signaturePath;
                    Content = content;
                    Author2 = author2;
                    BackupPath = backupPath;
                }
            }
        }
    }
}
