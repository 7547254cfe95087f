/*
 * Reads a ZIP-format archive's directory once at construction and then serves byte ranges of its
 * stored entries by name. The constructor opens the file and follows the end record, or its ZIP64
 * form, to the central directory. It records each named entry's local-header position under an
 * upper-case, forward-slash key. The first read of an entry parses its local header under a
 * per-entry lock and caches where the raw bytes start and how long they are. Each read borrows a
 * file stream from a shared stack, or opens a new one when the stack is empty, so concurrent
 * readers each seek their own stream.
 */
using System;
using System.IO;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace App.Holders
{
    internal class IndexedArchive : IDisposable
    {
        private string _currentGDBFile;
        private bool _isInitialized;
        /// <summary>
        /// Pool of open read-only streams on the same file; ReadEntry pops one for its exclusive
        /// use and pushes it back, and the pool grows by one whenever a read finds it empty.
        /// </summary>
        private ConcurrentStack<FileStream> _fileStreamStack = new ConcurrentStack<FileStream>();
        /// <summary>
        /// Keyed by NormalizeName of each directory name; replaced only after the whole directory
        /// parses, and set to null by Dispose.
        /// </summary>
        private Dictionary<string, EntryInfo> _recordDictionary = new Dictionary<string, EntryInfo>();

        /// <summary>
        /// HeaderOffset comes from the central directory, while DataOffset and DataLength stay zero
        /// until InitializeCache reads the local header and sets IsHeaderRead.
        /// </summary>
        private class EntryInfo
        {
            public long DataOffset;
            public uint DataLength;
            public string Name;
            /// <summary>
            /// Volatile so the unlocked first check in InitializeCache sees true only after the
            /// offset and length written before it.
            /// </summary>
            public volatile bool IsHeaderRead;
            public long HeaderOffset;
            public object LockObject;
            public EntryInfo(string name, long headerOffset)
            {
                this.Name = name;
                this.HeaderOffset = headerOffset;
                this.DataOffset = 0;
                this.DataLength = 0;
                this.IsHeaderRead = false;
                this.LockObject = new object();
            }
        }

        public IndexedArchive(string GDBFile)
        {
            Initialize(GDBFile);
        }
        private static readonly string InvalidGDBFileString = ("Attempting to initialize a file which is not a File Geodatabase");
        /// <summary>
        /// Returns null, not an empty sequence, before initialization or after Dispose; otherwise
        /// the normalized upper-case keys.
        /// </summary>
        public IEnumerable<string> EntryNames
        {
            get
            {
                if (_isInitialized == false)
                {
                    return null;
                }
                return this._recordDictionary.Keys;
            }
        }
        /// <summary>
        /// Parses into a local dictionary and publishes the stream, dictionary and path only on
        /// success; if parsing throws, the stream is disposed and the exception leaves the
        /// constructor.
        /// </summary>
        private void Initialize(string GDBFile)
        {
            if (_isInitialized == false)
            {
                FileStream fileGDBStream = new FileStream(GDBFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                Dictionary<string, EntryInfo> localRecordDictionary = new Dictionary<string, EntryInfo>();
                try
                {
                    ProcessGDBIndex(fileGDBStream, localRecordDictionary);
                }
                catch
                {
                    fileGDBStream.Dispose();
                    throw;
                }
                this._fileStreamStack.Push(fileGDBStream);
                this._recordDictionary = localRecordDictionary;
                this._currentGDBFile = GDBFile;
                this._isInitialized = true;
            }
        }
        private static void ProcessGDBIndex(FileStream fileGDBStream, Dictionary<string, EntryInfo> recordDictionary)
        {
            // The end record must fill exactly the last 22 bytes; any bytes after it make the
            // signature check fail.
            long endRecordOffset = fileGDBStream.Length - 22;
            if (fileGDBStream.Length <= 22)
            {
                throw new InvalidOperationException(InvalidGDBFileString);
            }
            byte[] endRecord = GetBytesCore(fileGDBStream, endRecordOffset, 22);
            if (HasSignature(endRecord, 0x06054b50) == false)
            {
                throw new InvalidOperationException(InvalidGDBFileString);
            }
            // An offset of 0xFFFFFFFF marks ZIP64, whose real count and offset sit in a 56-byte
            // record found through the 20-byte locator just before the end record.
            long directoryOffset = BitConverter.ToUInt32(endRecord, 16);
            long entryCount = 0;
            if (directoryOffset != 0xFFFFFFFF)
            {
                entryCount = BitConverter.ToUInt16(endRecord, 10);
            }
            else
            {
                if (endRecordOffset < 20)
                {
                    throw new InvalidOperationException(InvalidGDBFileString);
                }
                byte[] locator = GetBytesCore(fileGDBStream, endRecordOffset - 20, 20);
                long zip64RecordOffset = BitConverter.ToInt64(locator, 8);
                if (zip64RecordOffset < 0 || zip64RecordOffset > fileGDBStream.Length - 56)
                {
                    throw new InvalidOperationException(InvalidGDBFileString);
                }
                byte[] zip64Record = GetBytesCore(fileGDBStream, zip64RecordOffset, 56);
                entryCount = BitConverter.ToInt64(zip64Record, 32);
                directoryOffset = BitConverter.ToInt64(zip64Record, 48);
            }
            // Each directory header takes at least 46 bytes, so the count cannot exceed the
            // remaining bytes over 46; a directory starting 460 bytes before the end allows at
            // most 10 entries.
            if (entryCount < 0 || directoryOffset < 0 || directoryOffset > fileGDBStream.Length
                || entryCount > (fileGDBStream.Length - directoryOffset) / 46)
            {
                throw new InvalidOperationException(InvalidGDBFileString);
            }
            for (long entryIndex = 0; entryIndex < entryCount; entryIndex++)
            {
                byte[] directoryHeader = GetBytesCore(fileGDBStream, directoryOffset, 46);
                if (HasSignature(directoryHeader, 0x02014b50) == false)
                {
                    throw new InvalidOperationException(InvalidGDBFileString);
                }
                uint localHeaderOffset = BitConverter.ToUInt32(directoryHeader, 42);
                ushort nameLength = BitConverter.ToUInt16(directoryHeader, 28);
                ushort extraLength = BitConverter.ToUInt16(directoryHeader, 30);
                ushort commentLength = BitConverter.ToUInt16(directoryHeader, 32);
                // Nameless entries are not stored, but the cursor below still steps past them.
                if (nameLength > 0)
                {
                    byte[] nameBuffer = GetBytesCore(fileGDBStream, directoryOffset + 46, nameLength);
                    string name = System.Text.Encoding.UTF8.GetString(nameBuffer, 0, nameLength);
                    long headerOffset;
                    // A 0xFFFFFFFF offset means the 64-bit offset lives in the extra field at byte
                    // 4, past its tag and size; 12 bytes is the minimum holding both.
                    if (localHeaderOffset != 0xFFFFFFFF)
                    {
                        headerOffset = localHeaderOffset;
                    }
                    else
                    {
                        if (extraLength < 12)
                        {
                            throw new InvalidOperationException(InvalidGDBFileString);
                        }
                        byte[] extraBuffer = GetBytesCore(fileGDBStream, directoryOffset + 46 + nameLength, extraLength);
                        headerOffset = BitConverter.ToInt64(extraBuffer, 4);
                    }
                    // Leaves room for the 30-byte local header that InitializeCache reads later.
                    if (headerOffset < 0 || headerOffset > fileGDBStream.Length - 30)
                    {
                        throw new InvalidOperationException(InvalidGDBFileString);
                    }
                    EntryInfo newEntryInfo = new EntryInfo(name, headerOffset);
                    // Dictionary.Add throws on a second entry with the same normalized name, which
                    // aborts initialization.
                    recordDictionary.Add(NormalizeName(name), newEntryInfo);
                }
                // Moves to the next header: 46 fixed bytes plus the three variable fields, e.g. 46
                // + 12 + 0 + 0 = 58.
                directoryOffset += 46 + nameLength + extraLength + commentLength;
            }
        }

        /// <summary>
        /// Makes keys ignore case and separator style, so "a\b.txt" and "A/B.TXT" share a key.
        /// </summary>
        private static string NormalizeName(string name)
        {
            return name.Replace('\\', '/').ToUpperInvariant();
        }

        /// <summary>
        /// Adds the offset's remainder modulo the block size to the block size times the length's
        /// remainder; a positive sum maps to 16 plus five per unit. For offset 10, length 7, block
        /// size 4: 4*3 + 2 = 14, giving 16 + 70 = 86; a zero sum returns 0.
        /// </summary>
        internal long GetBlockOffset(int tileindex, long offset, long length, int maximageblocksize)
        {
            long offsetDivision = offset / maximageblocksize * maximageblocksize;
            long blocksDivision = length / maximageblocksize * maximageblocksize;
            long offsetLength = maximageblocksize * (length - blocksDivision) + (offset - offsetDivision);
            if (offsetLength < 1)
            {
                return 0;
            }
            return 16 + (offsetLength * 5);
        }
        /// <summary>
        /// Returns count bytes starting offset bytes into the entry, where count is
        /// maximageblocksize or, when that is zero, everything from offset to the entry's end. The
        /// lookup only upper-cases the name, so it must already use forward slashes.
        /// </summary>
        internal byte[] ReadEntry(string name, long offset, int maximageblocksize)
        {
            EntryInfo ri;
            if (!this._recordDictionary.TryGetValue(name.ToUpperInvariant(), out ri))
            {
                throw new InvalidOperationException(InvalidGDBFileString);
            }
            FileStream gdbStream;
            // Opens a fresh stream on the same path when every pooled stream is in use.
            if (!this._fileStreamStack.TryPop(out gdbStream))
            {
                gdbStream = new FileStream(this._currentGDBFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            byte[] responseBuffer;
            try
            {
                // Must precede any use of DataOffset or DataLength, which are zero until the local
                // header is read.
                InitializeCache(gdbStream, ri);
                int countvalue = maximageblocksize;
                if (countvalue == 0)
                {
                    // DataLength 100 and offset 40 give 60 bytes; an offset past the end gives a
                    // negative remainder and throws.
                    long remaining = ri.DataLength - offset;
                    if (remaining < 0 || remaining > int.MaxValue)
                    {
                        throw new InvalidOperationException(InvalidGDBFileString);
                    }
                    countvalue = (int)remaining;
                }
                if (countvalue < 0)
                {
                    throw new InvalidOperationException(InvalidGDBFileString);
                }
                long finaloffset = (ri.DataOffset + offset);
                // The first test rejects a negative offset, the second a range past the entry;
                // with DataOffset 1042, DataLength 100, offset 40 and count 70, the end 1152
                // exceeds 1142.
                if (((finaloffset < ri.DataOffset) || (finaloffset + countvalue > ri.DataOffset + ri.DataLength)))
                {
                    throw new InvalidOperationException(InvalidGDBFileString);
                }
                responseBuffer = GetBytesCore(gdbStream, finaloffset, countvalue);
            }
            catch (IOException)
            {
                // After an I/O failure the stream is closed and nulled so finally does not return
                // it to the pool; other exceptions still return it.
                if (gdbStream != null)
                {
                    gdbStream.Dispose();
                }
                gdbStream = null;
                throw;
            }
            finally
            {
                if (gdbStream != null)
                {
                    this._fileStreamStack.Push(gdbStream);
                }
            }
            return responseBuffer;
        }

        private void InitializeCache(FileStream fileGDBStream, EntryInfo ri)
        {
            // The unlocked test skips the lock once cached, and the test inside stops two threads
            // parsing the same entry; a failed check leaves the flag false so the next read
            // retries.
            if (ri.IsHeaderRead == false)
            {
                lock (ri.LockObject)
                {
                    if (ri.IsHeaderRead == false)
                    {
                        byte[] localHeader = GetBytesCore(fileGDBStream, ri.HeaderOffset, 30);
                        if (HasSignature(localHeader, 0x04034b50) == false)
                        {
                            throw new InvalidOperationException(InvalidGDBFileString);
                        }
                        ushort nameLength = BitConverter.ToUInt16(localHeader, 26);
                        ushort extraLength = BitConverter.ToUInt16(localHeader, 28);
                        uint compressedSize = BitConverter.ToUInt32(localHeader, 18);
                        uint uncompressedSize = BitConverter.ToUInt32(localHeader, 22);
                        // Bytes are returned straight from the file without decompression, so only
                        // entries with equal compressed and uncompressed sizes are served.
                        if (compressedSize != uncompressedSize)
                        {
                            throw new InvalidOperationException(InvalidGDBFileString);
                        }
                        if (uncompressedSize == 0xFFFFFFFF)
                        {
                            throw new InvalidOperationException(InvalidGDBFileString);
                        }
                        // Local name and extra lengths can differ from the central directory's, so
                        // they come from this header; a header at 1000 with name 8 and extra 4
                        // puts data at 1042.
                        long dataOffset = ri.HeaderOffset + 30 + nameLength + extraLength;
                        if (dataOffset + uncompressedSize > fileGDBStream.Length)
                        {
                            throw new InvalidOperationException(InvalidGDBFileString);
                        }
                        ri.DataOffset = dataOffset;
                        ri.DataLength = uncompressedSize;
                        // Set last so a reader passing the unlocked check never sees a zero offset
                        // or length.
                        ri.IsHeaderRead = true;
                    }
                }
            }
        }
        /// <summary>
        /// Seeks absolutely, so callers need not track the position, but one stream must not serve
        /// two callers at once.
        /// </summary>
        private static byte[] GetBytesCore(Stream fileGDBStream, long offset, int length)
        {
            if (length < 0)
            {
                throw new InvalidOperationException(InvalidGDBFileString);
            }
            byte[] buffer = new byte[length];
            fileGDBStream.Seek(offset, SeekOrigin.Begin);
            // Reads until the buffer is full; a stream that ends first is an invalid file.
            int read = 0, count;
            while (read < length && (count = fileGDBStream.Read(buffer, read, length - read)) > 0)
                read += count;
            if (read < length)
            {
                throw new InvalidOperationException(InvalidGDBFileString);
            }
            return buffer;
        }
        private static bool HasSignature(byte[] buffer, uint signature)
        {
            uint value = BitConverter.ToUInt32(buffer, 0);
            return (signature == value);
        }

        /// <summary>
        /// Returns false after Dispose; the name is normalized the same way as the stored keys.
        /// </summary>
        internal bool Contains(string Name)
        {
            if (this._isInitialized == false)
            {
                return false;
            }
            return this._recordDictionary.ContainsKey(NormalizeName(Name));
        }

        /// <summary>
        /// Closes the pooled streams and clears the index; a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            FileStream fileGDBStream;
            if (_isInitialized)
            {
                while (this._fileStreamStack.TryPop(out fileGDBStream))
                {
                    fileGDBStream.Dispose();
                }
                this._recordDictionary = null;
                this._currentGDBFile = null;
                this._isInitialized = false;
            }
        }
    }
}
