// Example: sign in to the service at the given URL (the stand-in in stubs/OnshapeServer), then
// create a folder and a document in it, import a file and list the document's elements.
// Usage: dotnet run --project examples/ImportExample -- http://127.0.0.1:5080 part.step
using OnshapeApi;

if (args.Length != 2)
{
    Console.WriteLine("Usage: ImportExample <service URL> <file to import>");
    return 1;
}
GlobalAuth.BaseUri = args[0].TrimEnd('/') + "/";
GlobalAuth.AuthURL = args[0].TrimEnd('/');

var api = new APIWrapper("example");
OnshapeUserSessionResponse session = await api.GetUserSessionInfoAsync();
GlobalAuth.UserEmail = session.Email;
Console.WriteLine($"Signed in as {session.Name} ({GlobalAuth.MaskedEmail()}), company {session.Company.Id}");

OnshapeFolderResponse folder = await api.CreateFolderAsync(new OnshapeFolderRequest { Name = "Imports" });
Console.WriteLine($"Folder {folder.Name}: {folder.Id}");

OnshapeNewDocumentRequest document = await api.CreateDocumentAsync(new OnshapeNewDocumentRequest { Name = Path.GetFileNameWithoutExtension(args[1]), ParentId = folder.Id });
var doc = new OnshapeDoc(document.Id, document.DefaultWorkspace.Id, null, true);
Console.WriteLine($"Document {document.Name}: {doc.Url()}");
await api.RemoveDefaultStudiosAsync(doc, await api.GetElementsAsync(doc));

OnshapeBlobUploadResponse import = await api.CreateFileImportAsync(doc, args[1], Path.GetFileName(args[1]));
if (import == null)
{
    Console.WriteLine("The import failed");
    return 1;
}
OnshapeTranslation translation = await api.GetTranslationStatusAsync(doc, new OnshapeTranslation { id = import.TranslationId });
while (translation.requestState == "ACTIVE")
{
    await Task.Delay(1000);
    translation = await api.GetTranslationStatusAsync(doc, translation);
}
Console.WriteLine($"Translation {translation.id}: {translation.requestState} {translation.failureReason}");

foreach (OnshapeElement element in await api.GetElementsAsync(doc))
    Console.WriteLine($"  {element.Type,-12} {element.Name} ({element.Id})");
return 0;
