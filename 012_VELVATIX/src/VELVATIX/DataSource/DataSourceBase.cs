/*
 * Rewrites a SQLite metadata file so that rows with identical attribute bytes are recorded once in
 * meta, then empties the location table. LocationToFile groups location rows by the byte length of
 * their block type. Within each group it keeps the first location seen for each distinct attr
 * value. A later row whose attr matches an earlier one is written into meta under that earlier
 * location text as its id, and the later row's own location rows are deleted. ByteArrayCompare
 * supplies the byte-by-byte equality used for that match.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Data.SQLite;
using VELVATIX.Model;
using VELVATIX.Communication.WebAPI;
using log4net;

namespace VELVATIX.DataSource
{
    public abstract partial class DataSourceBase
    {
        /// <summary>
        /// 把当前版本元数据的location转化成文件
        /// </summary>
        /// <param name="file"></param>
        private void LocationToFile(string file)
        {
            try
            {
                // With FailIfMissing=false, a missing path gives a new empty database, so the
                // first select fails and the error surfaces as a PackageException.
                using (SQLiteConnection targetConn = new SQLiteConnection(string.Format("Data Source={0};Pooling=true;FailIfMissing=false", file)))
                {
                    targetConn.Open();
                    List<int> includeBlocks = new List<int>();//存在location的block

                    using (var blockCmd = new SQLiteCommand(targetConn))
                    {
                        blockCmd.CommandText = "select distinct blocktype from location";

                        using (SQLiteDataReader blockReader = blockCmd.ExecuteReader())
                        {
                            while (blockReader.Read())
                            {
                                // Only the length of each blocktype blob is kept, so different
                                // block types of equal length share one group; for example, blobs
                                // of 4, 4 and 8 bytes give the list [4, 8].
                                if (!includeBlocks.Contains(((byte[])blockReader["blocktype"]).Length))
                                    includeBlocks.Add(((byte[])blockReader["blocktype"]).Length);
                            }
                            blockReader.Close();
                        }//获取全部存在location的block

                        foreach (var blockType in includeBlocks)
                        {
                            // Each pass sees only meta rows joined to a location row whose block
                            // type has that length.
                            blockCmd.CommandText = string.Format("select l.location, m.attr, m.objectname, m.dbid, m.categoryid from meta m, location l where m.id = l.id and m.blocktype = l.blocktype and length(l.blocktype) = {0}", blockType);

                            using (SQLiteDataReader reader = blockCmd.ExecuteReader())
                            {
                                // A new dictionary is made for each group, so attr matching never
                                // crosses groups; keys are location text and values are attr
                                // bytes.
                                Dictionary<string, byte[]> attrList = new Dictionary<string, byte[]>();

                                using (SQLiteTransaction transaction = targetConn.BeginTransaction())
                                {
                                    using (var cmd = new SQLiteCommand(targetConn))
                                    {
                                        while (reader.Read())
                                        {
                                            bool dirty = false;

                                            if (attrList.Count == 0)
                                            {
                                                attrList.Add(Encoding.UTF8.GetString((byte[])reader["location"]), (byte[])reader["attr"]);
                                            }
                                            else
                                            {
                                                foreach (var item in attrList)
                                                {
                                                    // The loop stops at the first stored entry with
                                                    // equal attr bytes; for rows A, B and C where C
                                                    // repeats A's attr, A and B are stored and C is
                                                    // merged into A.
                                                    if (ByteArrayCompare((byte[])reader["attr"], item.Value))
                                                    {
                                                        dirty = true;
                                                        // The id is the earlier row's location text, while
                                                        // objectname, dbid and categoryid come from the
                                                        // current row.
                                                        cmd.CommandText = "replace into meta (id,objectname,dbid,categoryid) values (@id,@objectname,@dbid,@categoryid)";
                                                        cmd.Parameters.Clear();
                                                        cmd.Parameters.AddWithValue("@id", item.Key);
                                                        cmd.Parameters.AddWithValue("@objectname", Encoding.UTF8.GetString((byte[])reader["objectname"]));
                                                        cmd.Parameters.AddWithValue("@dbid", Encoding.UTF8.GetString((byte[])reader["dbid"]));
                                                        cmd.Parameters.AddWithValue("@categoryid", Encoding.UTF8.GetString((byte[])reader["categoryid"]));
                                                        cmd.ExecuteNonQuery();

                                                        // This deletes every location row with the
                                                        // duplicate's location text, not only the row being
                                                        // read.
                                                        cmd.CommandText = "delete from location where location = @location";
                                                        cmd.Parameters.Clear();
                                                        cmd.Parameters.AddWithValue("@location", Encoding.UTF8.GetString((byte[])reader["location"]));
                                                        cmd.ExecuteNonQuery();
                                                        break;
                                                    }
                                                }

                                                // If this location text is already stored, Add
                                                // throws, which aborts the group before its commit.
                                                if (!dirty) attrList.Add(Encoding.UTF8.GetString((byte[])reader["location"]), (byte[])reader["attr"]);
                                            }
                                        }
                                    }
                                    reader.Close();
                                    // The commit runs only after the reader is drained, so a
                                    // group's rewrites are kept only if the whole group succeeds.
                                    transaction.Commit();
                                }
                            }
                        }

                        // This runs after all groups, so location is emptied whether or not any
                        // row matched.
                        blockCmd.CommandText = "delete from location";
                        blockCmd.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures from the casts, the SQL or the dictionary all leave as a
                // PackageException carrying the original exception text.
                throw new PackageException(string.Format("Exception:{0}", ex));
            }
        }

        /// <summary>
        /// 比较块数据是否相等
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private bool ByteArrayCompare(byte[] a, byte[] b)
        {
            // With equal lengths, every byte is compared. Two empty arrays count as equal.
            if (a.Length != b.Length) return false;

            // Example: {1,2,3} and {1,2,4} pass the length check, then differ at index 2, so the
            // method returns false.
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i]) return false;
            }

            return true;
        }
    }
}
