/*
 * Keeps UKHO catalogues per digital product type in a catalogue store and announces each change
 * with a UkhoCatalogueUpdatedEvent. A new catalogue, passed as a stream or file, replaces the
 * stored one only when its CatalogueKey differs. XML files dropped on the application are checked
 * for a UKHOCatalogueFile root, and their product type is read from the XML. A publications change
 * in AENP removes the ENC catalogue.
 */
using Velnotro.Core.Events;
using Velnotro.Core.UkhoCatalogues;
using Zalvedor.Nautical.FrameworkExt.Extensions;
using Zalvedor.Nautical.Ukho.Catalogue;
using CommunityToolkit.Mvvm.Messaging;
using System.Xml;

namespace Velnotro.Core.Services;

public class UkhoCatalogueService : IHandleDragAndDropFiles, IRecipient<AenpUpdatedEvent>
{
    private readonly IUkhoCatalogueStore _catalogueStore;
    private readonly IMessenger _messenger;

    public UkhoCatalogueService(IMessenger messenger,
                                IUkhoCatalogueStore catalogueStore)
    {
        _catalogueStore = catalogueStore;
        _messenger = messenger;

        // Registers this instance for every IRecipient interface it implements, so Receive runs
        // for each AenpUpdatedEvent sent on this messenger.
        messenger.RegisterAll(this);
    }

    public void Receive(AenpUpdatedEvent message)
    {
        if (message.TypeOfChange == AenpChange.Publications)
        {
            _catalogueStore.RemoveCatalogue(DigitalProductType.ENC);
            _messenger.Send(new UkhoCatalogueUpdatedEvent(DigitalProductType.ENC));
        }
    }

    public bool UpdateCatalogue(DigitalProductType type, Stream catalogueStream)
    {
        var newCatalogue = UkhoCatalogue.ReadStream(catalogueStream.FromBeginning());

        // The existing catalogue is looked up by the type read from the file, not by the type
        // argument. When none exists, the null-conditional gives null, so any catalogue with a key
        // is stored.
        var existingCatalogue = GetCatalogue(newCatalogue.Type);

        if (newCatalogue.CatalogueKey != existingCatalogue?.CatalogueKey)
        {
            _catalogueStore.UpdateCatalogue(type, catalogueStream);

            _messenger.Send(new UkhoCatalogueUpdatedEvent(type));

            return true;
        }

        return false;
    }

    public bool UpdateCatalogue(DigitalProductType type, string cataloguePath)
    {
        // The using declaration keeps the file open until the overload that takes a stream
        // returns.
        using var fs = File.OpenRead(cataloguePath);

        return UpdateCatalogue(type, fs);
    }

    public UkhoCatalogue? GetCatalogue(DigitalProductType type)
    {
        return _catalogueStore.GetCatalogue(type);
    }

    public string? CatalogueKey(DigitalProductType type)
    {
        return _catalogueStore.GetCatalogue(type)?.CatalogueKey;
    }

    public bool MayHandle(DropInfo drop)
    {
        // The match is on the exact lowercase suffix, so a file named A.XML is not offered.
        return drop.GetFiles().Any(fn => fn.EndsWith(".xml"));
    }

    public void HandleDragAndDrop(DropInfo drop)
    {
        foreach (var fileName in drop.GetFiles())
        {
            if (Path.GetExtension(fileName) == ".xml")
            {
                try
                {
                    using var stream = File.OpenRead(fileName);

                    var reader = XmlReader.Create(stream, new XmlReaderSettings() { IgnoreWhitespace = true });
                    reader.MoveToContent();

                    if (reader.IsStartElement() && reader.Name == "UKHOCatalogueFile")
                    {
                        // The reader moves to Products, then Digital, then its first child. For
                        // example, a first child named ENC parses to DigitalProductType.ENC.
                        reader.ReadToDescendant("Products");
                        reader.ReadToDescendant("Digital");
                        reader.Read();

                        if (Enum.TryParse<DigitalProductType>(reader.Name, out var type))
                        {
                            // Releases the file before UpdateCatalogue opens it again by path.
                            reader.Close();
                            stream.Close();

                            UpdateCatalogue(type, fileName);
                            // The drop is marked handled only when a catalogue file with a known
                            // product type was found, whether or not its key had changed.
                            drop.Handled = true;
                        }
                    }
                }
                catch
                {
                    // ignored
                }
            }
        }
    }
}
