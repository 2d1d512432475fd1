/*
 * Reads and writes game-save rows in a MySQL game_saves table keyed by a per-device save id kept
 * in PlayerPrefs. Every query method first reopens the shared connection when its state is not
 * Open. It then runs the command inside using blocks that dispose both the connection and the
 * command. The reader and command objects are instance fields that each query overwrites. A
 * MySqlException leaves the read methods returning an empty string and makes SaveProgress do
 * nothing.
 */
using System;
using System.Linq;
using MySql.Data.MySqlClient;
using System.IO;
using UnityEngine;

namespace Assets.Scripts
{
    public class DBManager
    {
        /// <summary>
        /// Replaced by Connect on each query, because the using blocks below dispose the previous
        /// instance.
        /// </summary>
        public MySqlConnection _connection;

        MySqlCommand cmd;
        MySqlDataReader rdr;
        MySqlError er;

        /// <summary>
        /// The DB_CONNECTION_STRING environment variable takes precedence, and the inline string is
        /// used only when it is unset.
        /// </summary>
        private string _connectionString = Environment.GetEnvironmentVariable("DB_CONNECTION_STRING") ?? "Server=db.example;Database=<DATABASE>;Uid=<USER_ID>;Pwd=<PASSWORD>;";
        /// <summary>
        /// Applied as CommandTimeout on every command, which MySqlCommand measures in seconds.
        /// </summary>
        private int _commandTimeOut = 30;

        public DBManager()
        {
            // The connection is only created here, not opened, so the first query finds it not
            // Open and calls Connect.
            _connection = new MySqlConnection(_connectionString);
        }

        public void Connect()
        {
            try
            {
                // Each query disposes the connection it used, so a new one is opened.
                _connection = new MySqlConnection(_connectionString);
                // Only an IOException is caught here; any other exception from Open reaches the
                // calling method.
                _connection.Open();
            }
            catch (IOException e)
            {
            }
        }

        public void Disconnect()
        {
            if (_connection != null)
            {
                // The state is compared by its enum name; an already closed connection is only
                // disposed.
                if (_connection.State.ToString() != "Closed")
                {
                    _connection.Close();
                }

                _connection.Dispose();
            }
        }

        public string GetSaveById(int id)
        {
            string query = String.Empty;
            string returnValue = String.Empty;

            try
            {
                // The id is an int, so it is written straight into the SQL text.
                query = "select progress from game_saves where save_id = " + id;
                if (_connection.State.ToString() != "Open")
                {
                    Connect();
                }
                using (_connection)
                {
                    using (cmd = new MySqlCommand(query, _connection))
                    {
                        cmd.CommandTimeout = _commandTimeOut;
                        rdr = cmd.ExecuteReader();

                        if (rdr.HasRows)
                        {
                            // If several rows match, the last row read wins; with no match the
                            // empty string is returned.
                            while (rdr.Read())
                            {
                                returnValue = rdr["progress"].ToString();
                            }
                        }
                        rdr.Dispose();
                    }
                }

                return returnValue;
            }
            catch (MySqlException e)
            {
                return returnValue;
            }
        }

        public string GetSave()
        {
            // The caller's own save id is excluded, so this never returns the device's own save.
            int playerSaveId = GetPlayerSaveId();
            string query = string.Empty;
            string returnValue = string.Empty;

            try
            {
                // Picks one random row whose bundle_version_code is at most 22, the same value
                // SaveProgress writes; an empty table gives an empty string.
                query = "select progress from game_saves where save_id <> " + playerSaveId + " and bundle_version_code <= " + 22 + " ORDER BY RAND() limit 1";
                if (_connection.State.ToString() != "Open")
                {
                    Connect();
                }
                using (_connection)
                {
                    using (cmd = new MySqlCommand(query, _connection))
                    {
                        cmd.CommandTimeout = _commandTimeOut;
                        rdr = cmd.ExecuteReader();

                        if (rdr.HasRows)
                        {
                            while (rdr.Read())
                            {
                                returnValue = rdr["progress"].ToString();
                            }
                        }
                        rdr.Dispose();
                    }
                }

                return returnValue;
            }
            catch (MySqlException e)
            {
                return returnValue;
            }
        }

        public void SaveProgress(int amountLivedDays, string progress)
        {
            int playerSaveId = GetPlayerSaveId();
            string query = string.Empty;
            string countQuery = string.Empty;
            bool hasRow = false;

            try
            {
                if (_connection.State.ToString() != "Open")
                {
                    Connect();
                }

                // A count decides between insert and update, so each device has at most one row
                // through this method.
                countQuery = "select count(*) has_row from game_saves where save_id = " + playerSaveId;
                using (_connection)
                {
                    using (cmd = new MySqlCommand(countQuery, _connection))
                    {
                        cmd.CommandTimeout = _commandTimeOut;

                        rdr = cmd.ExecuteReader();

                        if (rdr.HasRows)
                        {
                            while (rdr.Read())
                            {
                                hasRow = int.Parse(rdr["has_row"].ToString()) != 0;
                            }
                        }

                        rdr.Dispose();
                    }
                }

                // The using block above disposed the connection, so it has to be reopened before
                // the write.
                if (_connection.State.ToString() != "Open")
                {
                    Connect();
                }

                if (!hasRow)
                {
                    // Only the progress text goes through a parameter; the numbers and the local
                    // save time in "yyyy-MM-dd HH:mm:ss" form are written into the SQL text.
                    query = "insert into game_saves (amount_lived_days, progress, save_id, save_time, bundle_version_code) values ("
                        + amountLivedDays + ", @progress, "
                        + playerSaveId + ", \""
                        + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", "
                        + 22 + ")";
                }
                else
                {
                    query = "update game_saves set amount_lived_days = " + amountLivedDays
                        + ", progress = @progress"
                        + " , save_time = \"" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                        + "\", bundle_version_code = " + 22
                        + " where save_id = " + playerSaveId;
                }

                using (_connection)
                {
                    using (cmd = new MySqlCommand(query, _connection))
                    {
                        cmd.CommandTimeout = _commandTimeOut;
                        cmd.Parameters.AddWithValue("@progress", progress);

                        // ExecuteReader runs the insert or update; the reader is disposed at once
                        // because no rows are read.
                        rdr = cmd.ExecuteReader();

                        rdr.Dispose();
                    }
                }
            }
            catch (MySqlException e)
            {
            }
        }

        private int GetPlayerSaveId()
        {
            // Zero marks a device that has no id yet, so the id is created once and reused on
            // later runs.
            int playerSaveId = PlayerPrefs.GetInt("PlayerSaveId", 0);
            if (playerSaveId == 0)
            {
                // The int overload of Random.Range excludes its upper bound, so the id lies from 1
                // to int.MaxValue minus 1 and is never zero.
                PlayerPrefs.SetInt("PlayerSaveId", UnityEngine.Random.Range(1, int.MaxValue));
                playerSaveId = PlayerPrefs.GetInt("PlayerSaveId", 0);
            }

            return playerSaveId;
        }
    }
}
