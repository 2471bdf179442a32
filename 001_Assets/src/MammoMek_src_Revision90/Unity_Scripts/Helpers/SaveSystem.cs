/*
 * Saves and loads one side's game data, the user record and the base, through a string-keyed
 * dictionary serialised as UTF-16 XML and compressed with LZMA. A single flag, saveOperation,
 * decides whether DoDataOperations copies the global values into the dictionary or copies
 * dictionary entries back into them, so saving and loading share one list of keys. Save writes
 * both a plain XML copy and the compressed slot file. Load reads either the slot file or a given
 * compressed buffer and then rechecks the loaded base. Player and enemy data use the same keys and
 * the same slot file name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;


public class SaveSystem
{
    public readonly Int32 FileVersion = 1;
    private readonly String saveFilename = "savedata";
    public Int32 saveSlotNumber = 1;
    /// <summary>
    /// Evaluated once, when the object is created.
    /// </summary>
    public readonly String platformSavePath = Application.persistentDataPath + "/";

    /// <summary>
    /// Set true by GenerateDictionary and false by Load before DoDataOperations runs; it decides
    /// the direction of every LoadStoreVariable call.
    /// </summary>
    bool saveOperation;
    private delegate T Getter<T>();
    private delegate void Setter<T>( T newValue );
    SerializableDictionary<string, object> _dict = new SerializableDictionary<string, object>();

    /// <summary>
    /// Passes a local copy by reference, so on a load the value read lands in t and does not reach
    /// the caller.
    /// </summary>
    void WriteBuilding<T>( T t, string name )
    {
        LoadStoreVariable<T>( name, ref t );
    }

    /// <summary>
    /// Keys are stored on save and read on load in the same order. Player and enemy use the same
    /// keys, so one dictionary holds only one side.
    /// </summary>
    void DoDataOperations(Boolean isEnemy)
    {
        if (!isEnemy)
        {
            // players data.
            LoadStoreVariable("UserData", ref GVar.Instance.user);
            LoadStoreVariable("BaseHQ", ref GVar.Instance.playerBase);
        
            // Read player map data or store it.
            if (!saveOperation)
            {
                // Runs only after loading, to adjust the restored base for values that can change
                // between game updates.
                GVar.Instance.playerBase.RecheckValuesThatMightChangeInGameUpdates();
            }
        }
        else
        {
            // enemy data.
            LoadStoreVariable("UserData", ref GVar.Instance.enemyUser);
            LoadStoreVariable("BaseHQ", ref GVar.Instance.enemyBase);

            // Read enemy map data or store it.
            if (!saveOperation)
            {
                GVar.Instance.enemyBase.RecheckValuesThatMightChangeInGameUpdates();
            }
        }
    }

    public String GetPlatformSavePath()
    {
        return platformSavePath;
    }

    public void SetCurrentSaveSlotNumber(Int32 number) {
        saveSlotNumber = number;
    }

    /// <summary>
    /// The name depends only on the slot number, so both sides share it; slot 1 gives savedata_1.
    /// </summary>
    public String GetCurrentSaveFileName(bool isEnemy) {
        return saveFilename + "_" + saveSlotNumber;
    }

    public void Save(Boolean isEnemy) {
        // In release builds, Save writes nothing to disk.
        if (BuildHelper.isReleaseMode) {
            return;
        }
        WriteFile(GetCurrentSaveFileName(isEnemy), GenerateDictionary(isEnemy), isEnemy);
	}

    private MemoryStream GenerateDictionary() {
        return GenerateDictionary(false);
    }

    private MemoryStream GenerateDictionary(Boolean isEnemy) {
        // Clearing first keeps keys from an earlier save or load from triggering the duplicate-key
        // message.
        ClearDictionary();
        
        saveOperation = true;
        DoDataOperations(isEnemy);

        MemoryStream dictionaryStream = new MemoryStream();
        // The UTF-16 encoding chosen here matches the Encoding.Unicode reader used in Load.
        XmlWriterSettings dictionaryXmlWriterSettings = new XmlWriterSettings
        {
            Indent = true,
            OmitXmlDeclaration = false,
            Encoding = Encoding.Unicode
        };

        XmlWriter dictionaryXmlWriter = XmlWriter.Create(dictionaryStream, dictionaryXmlWriterSettings);
        XmlSerializer dictionaryXmlSerializer = new XmlSerializer(typeof(SerializableDictionary<String, object>));
        dictionaryXmlSerializer.Serialize(dictionaryXmlWriter, _dict);

        // The stream is left positioned at its end; callers use ToArray, which does not depend on
        // the position.
        return dictionaryStream;
    }

    /// <summary>
    ///   <para>Returns save file encrypted and compressed as an array of bytes.</para>
    /// </summary>
    public byte[] GetCryptedArray() {
        return GetCryptedArray(false);
    }

    /// <summary>
    /// Rebuilds the dictionary from the current global data and LZMA-compresses its XML bytes.
    /// </summary>
    public byte[] GetCryptedArray(bool isEnemy) {
        return LZMAtools.CompressByteArrayToLZMAByteArray(GenerateDictionary(isEnemy).ToArray());
    }
	
    public void OverWriteSave(byte[] newBytes) {
        // File.Create replaces any existing slot file. The bytes are written unchanged, so for
        // Load to read them back they must already be LZMA data of the kind GetCryptedArray
        // returns.
        using (FileStream file = File.Create(platformSavePath + GetCurrentSaveFileName(false))) {
            BinaryWriter fileWriter = new BinaryWriter(file);
            fileWriter.Write(newBytes);
            file.Close();
        }
    }
	
    /// <summary>
    ///   <para>Load save file from a byte array.</para>
    /// </summary>
    public Boolean Load(byte[] filebuffer, bool isEnemy) {
		ClearDictionary();
        string fullPath = platformSavePath + GetCurrentSaveFileName(isEnemy);
        // Fails only when there is neither a slot file nor a buffer; a given buffer is used even
        // when the file exists.
        if (!File.Exists(fullPath) && filebuffer == null) {
            GVar.Instance.DebugText("Save file " + fullPath + " doesn't exist! No file loading done.");
			return false;
        }
        MemoryStream dictionaryStream;
		XmlSerializer dictionaryXmlSerializer = new XmlSerializer(typeof(SerializableDictionary<String, object>));

        if (filebuffer == null)
        {
            dictionaryStream = ReadFile(GetCurrentSaveFileName(isEnemy));
        }
        else
        {
            dictionaryStream = Decompress(filebuffer);
        }
        XmlReaderSettings dictionaryXmlReaderSettings = new XmlReaderSettings();
        // A null resolver keeps the reader from fetching external resources referenced by the XML.
        dictionaryXmlReaderSettings.XmlResolver = null;
		// The cast throws if the XML does not hold a SerializableDictionary of string to object.
		_dict = (SerializableDictionary<string, object>)(dictionaryXmlSerializer.Deserialize(XmlReader.Create(new StreamReader(dictionaryStream, Encoding.Unicode), dictionaryXmlReaderSettings)));

		// Switching to load mode makes DoDataOperations write the deserialised values back into
		// GVar.Instance.
		saveOperation = false;
        DoDataOperations(isEnemy);
		return true;
	}

    public void Delete() {
        if (File.Exists(platformSavePath + GetCurrentSaveFileName(false))) {
            File.Delete(platformSavePath + GetCurrentSaveFileName(false));
        }
    }

    void LoadStoreVariable<T>(String dictionaryKey, ref T variable) {
        if (saveOperation)
        {
            // On save, a duplicate key is logged and the first stored value is kept.
            if (_dict.ContainsKey(dictionaryKey)) {
                GVar.Instance.DebugText("Key " + dictionaryKey + " already exists in dictionary!");
            }
            else
            {
		        _dict[dictionaryKey] = variable;
            }
        }
		else
        {
            if (_dict.ContainsKey(dictionaryKey))
            {
                foreach (KeyValuePair<String, object> kvp in _dict)
                {
                    System.Console.WriteLine(kvp.Value);
                }
                // Throws InvalidCastException when the stored object is not a T. A missing key
                // leaves the variable unchanged and only logs a message.
                variable = (T) _dict[dictionaryKey];
            }
            else
            {
                GVar.Instance.DebugText("Key " + dictionaryKey + " is not found from dictionary!");
            }
        }
    }

    /// <summary>
    /// Follows the same rules as LoadStoreVariable, but reads the value through the getter on save
    /// and writes it through the setter on load, for data that cannot be passed by reference.
    /// </summary>
    void LoadStoreVariableWithFunctions<T>(String dictionaryKey, Getter<T> variableGetter, Setter<T> variableSetter) {
        if (saveOperation) {
            if (_dict.ContainsKey(dictionaryKey))
            {
                GVar.Instance.DebugText("Key " + dictionaryKey + " already exists in dictionary!");
            }
            else
            {
                _dict[dictionaryKey] = variableGetter();
            }
        }
        else
        {
            if (_dict.ContainsKey(dictionaryKey))
            {
                variableSetter((T) _dict[dictionaryKey]);
            }
            else
            {
                GVar.Instance.DebugText("Key " + dictionaryKey + " is not found from dictionary!");
            }
		}
	}
		
	void ClearDictionary() {
		_dict.Clear();
	}

    void WriteFile(String fileName, MemoryStream streamData, Boolean isEnemy)
    {
        String filepath;
        // A readable XML copy is written first under a fixed name shared by all slots, then the
        // compressed copy goes to the slot file.
        filepath = platformSavePath + "pureXML.xml";
        if (File.Exists(filepath))
        {
            File.Delete(filepath);
        }
        using (FileStream binaryFile = File.OpenWrite(filepath))
        {
            BinaryWriter binaryFileWriter = new BinaryWriter(binaryFile);
            binaryFileWriter.Write(streamData.ToArray());
            binaryFile.Close();
	    }
        filepath = platformSavePath + fileName;
        if (File.Exists(filepath))
        {
            File.Delete(filepath);
        }
        using (FileStream bigBinaryFile = File.OpenWrite(filepath))
        {
            BinaryWriter bigBinaryFileWriter = new BinaryWriter(bigBinaryFile);
            // GetCryptedArray regenerates the dictionary from the current data rather than
            // compressing streamData.
            bigBinaryFileWriter.Write(GetCryptedArray(isEnemy));
            bigBinaryFile.Close();
        }
    }

    MemoryStream ReadFile(String fileName)
    {
        byte[] bigFileByteArray;
        using (FileStream bigBinaryFile = File.OpenRead(platformSavePath + fileName))
        {
            // The bytes come from File.ReadAllBytes, which opens the file again on its own while
            // the stream opened above stays open for reading.
            bigFileByteArray = File.ReadAllBytes(platformSavePath + fileName);
            bigBinaryFile.Close();
        }
        return Decompress(bigFileByteArray);
    }
		
    public MemoryStream Decompress(byte[] data) {
        MemoryStream dimmockStream = new MemoryStream(LZMAtools.DecompressLZMAByteArrayToByteArray(data));
        return dimmockStream;
	}
	
    /// <summary>
    /// Two references to the same array, including two nulls, count as equal; otherwise the arrays
    /// match only with equal length and identical bytes.
    /// </summary>
    private bool byteEquals(byte[] a1, byte[] a2) {
        if (a1 == a2)
            return true;

        if (a1 == null || a2 == null)
            return false;

        if (a1.Length != a2.Length)
            return false;

        for (int i = 0; i < a1.Length; i++) {
            if (a1[i] != a2[i])
                return false;
        }
        return true;
    }
    /// <summary>
    /// Prefixes the buffer with its length as four bytes in the machine's byte order; a 10-byte
    /// buffer becomes 14 bytes starting 10, 0, 0, 0 on a little-endian machine.
    /// </summary>
    private byte[] AddSize(byte[] buf) {
        byte[] result = new byte[buf.Length + 4];
        System.Buffer.BlockCopy(buf, 0, result, 4, buf.Length);

        byte[] length = BitConverter.GetBytes(buf.Length);
        result[0] = length[0];
        result[1] = length[1];
        result[2] = length[2];
        result[3] = length[3];

        return result;
    }
    private byte[] RemovePadding(byte[] buf) {
        byte[] length = new byte[4];
        length[0] = buf[0];
        length[1] = buf[1];
        length[2] = buf[2];
        length[3] = buf[3];

        // The prefix is read as little-endian and reversed on big-endian machines, so BitConverter
        // reads it correctly.
        if (!BitConverter.IsLittleEndian) {
            Array.Reverse(length);
        }

        int size = BitConverter.ToInt32(length, 0);
        byte[] result = new byte[size];

        // Copies exactly size bytes after the prefix and drops anything beyond; BlockCopy throws
        // if the buffer holds fewer.
        Buffer.BlockCopy(buf, 4, result, 0, size);

        return result;
    }
}
