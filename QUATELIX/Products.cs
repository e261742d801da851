/*
 * Maps rows of a SQLite Products table, with its Updates and CompositeProducts link tables, to
 * in-memory product objects and writes changes back. Static queries list products and can leave
 * out any product that appears as an update ID or as a bundle owner. Instance methods load one
 * product with its update rows, show it in a ListView row, and insert, change or delete it. Rows
 * are copied into fields by matching column names case-insensitively, so the column order of a
 * result set does not matter. Delete refuses when Purchases still references the product;
 * otherwise it removes the link rows before the Products row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Data;
using System.Data.SQLite;


namespace QUATELIX
{
    /// <summary>
    /// One row of the Updates table: the product that is the update (UpdateID) and the product it
    /// updates (ProductUpdated).
    /// </summary>
    public class FSProductUpdate
    {
        public string productId = "";
        public string updateProduct = "";
        /// <summary>
        /// -1 means no value was read; it stays -1 when the MonthsUpdates column is absent or
        /// empty.
        /// </summary>
        public int monthsUpdate = -1;

        public void SetDefault()
        {
            productId = "";
            updateProduct = "";
            monthsUpdate = -1;
        }

        public void ReadFromTable(DataTable table, int nRow)
        {
            // Reset first so that fields whose columns are missing from this table do not keep
            // values from an earlier row.
            SetDefault();
            int nCol = 0;
            string s = "";

            // nCol runs alongside the column loop as the cell index into the row; columns whose
            // names match none of the known ones are ignored.
            foreach (DataColumn a_col in table.Columns)
            {
                s = table.Rows[nRow][nCol].ToString();

                if (a_col.ColumnName.Equals("ProductUpdated", StringComparison.CurrentCultureIgnoreCase))
                {
                    updateProduct = s;
                }
                else if (a_col.ColumnName.Equals("UpdateID", StringComparison.CurrentCultureIgnoreCase))
                {
                    productId = s;
                }
                else if (a_col.ColumnName.Equals("MonthsUpdates", StringComparison.CurrentCultureIgnoreCase) && s.Length > 0)
                {
                    // The s.Length check skips empty cells, and DBNull.ToString() gives an empty
                    // string, so a NULL leaves -1; text that is not a base-10 integer throws
                    // FormatException.
                    monthsUpdate = Convert.ToInt32(s, 10);
                }

                ++nCol;
            }
        }


    }


    /// <summary>
    /// One row of the Products table; the updates list is filled only by LoadFromDatabase.
    /// </summary>
    public class FSProduct
    {
        public string productId = "";
        public string productName = "";
        public string productCode = "";
        public int monthsUpdate = -1;
        /// <summary>
        /// SetDefault does not touch this list; LoadFromDatabase clears it before refilling.
        /// </summary>
        public List<FSProductUpdate> updates = new List<FSProductUpdate>();


        public void SetDefault()
        {
            productId = "";
            productName = "";
            productCode = "";
            monthsUpdate = -1;
        }


        /// <summary>
        /// Passes true for both flags, so no WHERE clause is added and every product is listed.
        /// </summary>
        public static List<string> GetProducts(SQLiteConnection sqlconn)
        {
            return GetProducts(sqlconn, true, true);
        }

        /// <summary>
        /// Returns "ID - Name" strings ordered by ProductID, or null (not an empty list) when the
        /// connection is null or the query returns no rows.
        /// </summary>
        public static List<string> GetProducts(SQLiteConnection sqlconn, bool bIncludeUpdates, bool bIncludeBundles)
        {
            if (sqlconn != null)
            {
                string sql = "SELECT ProductID,ProductName FROM Products";
                // With both flags false the text becomes "... WHERE ProductID NOT IN (SELECT
                // DISTINCT UpdateID FROM Updates) AND ProductID NOT IN (SELECT DISTINCT ProductID
                // FROM CompositeProducts)".
                if (bIncludeUpdates == false || bIncludeBundles == false)
                {                        
                    sql += " WHERE ";
                    if (bIncludeUpdates == false)
                    {
                        sql += "ProductID NOT IN (SELECT DISTINCT UpdateID FROM Updates)";
                    }
                    if (bIncludeBundles == false)
                    {
                        // " AND " is needed only when the updates clause has already been appended
                        // after WHERE.
                        if (bIncludeUpdates == false)
                        {
                            sql += " AND ";
                        }
                        sql += "ProductID NOT IN (SELECT DISTINCT ProductID FROM CompositeProducts)";
                    }
                }
                // ORDER BY has to follow any WHERE clause, so it is appended last, to the finished
                // filter.
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql + " ORDER BY ProductID;", sqlconn);
                DataSet tables = new DataSet();

                // Fill returns the number of rows added, which is then used as the row count of
                // Tables[0].
                int records = adapter.Fill(tables);

                if (records > 0)
                {
                    string productName = "";
                    string productId = "";

                    List<string> products = new List<string>();

                    for (int i = 0; i < records; i++)
                    {
                        int j = 0;

                        foreach (DataColumn col in tables.Tables[0].Columns)
                        {
                            if (col.ColumnName.Equals("ProductID", StringComparison.CurrentCultureIgnoreCase))
                            {
                                productId = tables.Tables[0].Rows[i][j].ToString();
                            }
                            else if (col.ColumnName.Equals("ProductName", StringComparison.CurrentCultureIgnoreCase))
                            {
                                productName = tables.Tables[0].Rows[i][j].ToString();
                            }

                            ++j;
                        }

                        // For example, ProductID "P1" and ProductName "Widget" give "P1 - Widget".
                        products.Add(productId + " - " + productName);
                    }

                    return products;
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same filter as GetProducts but returns full FSProduct objects built by
        /// ReadFromTable; null when the connection is null or no rows match.
        /// </summary>
        public static List<FSProduct> GetProductList(SQLiteConnection sqlconn, bool bIncludeUpdates, bool bIncludeBundles)
        {
            if (sqlconn != null)
            {
                string sql = "SELECT * FROM Products";
                if (bIncludeUpdates == false || bIncludeBundles == false)
                {
                    sql += " WHERE ";
                    if (bIncludeUpdates == false)
                    {
                        sql += "ProductID NOT IN (SELECT DISTINCT UpdateID FROM Updates)";
                    }
                    if (bIncludeBundles == false)
                    {
                        if (bIncludeUpdates == false)
                        {
                            sql += " AND ";
                        }
                        sql += "ProductID NOT IN (SELECT DISTINCT ProductID FROM CompositeProducts)";
                    }
                }
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql + " ORDER BY ProductID;", sqlconn);
                DataSet tables = new DataSet();

                int records = adapter.Fill(tables);

                if (records > 0)
                {
                    List<FSProduct> allProducts = new List<FSProduct>();

                    for (int i = 0; i < records; i++)
                    {
						FSProduct oneProduct = new FSProduct();
						oneProduct.ReadFromTable(tables.Tables[0], i);
						allProducts.Add(oneProduct);
                    }

                    return allProducts;
                }
            }

            return null;
        }



		/// <summary>
		/// Copies one row into the fields by column name, in the same way as
		/// FSProductUpdate.ReadFromTable; it is private and called by GetProductList on new
		/// instances and by LoadFromDatabase.
		/// </summary>
		private void ReadFromTable(DataTable table, int nRow)
		{
            SetDefault();
            int nCol = 0;
            string s = "";

			foreach(DataColumn a_col in table.Columns)
			{
				s = table.Rows[nRow][nCol].ToString();

                if (a_col.ColumnName.Equals("ProductID", StringComparison.CurrentCultureIgnoreCase))
				{
					productId = s;
				}
                else if (a_col.ColumnName.Equals("ProductName", StringComparison.CurrentCultureIgnoreCase))
				{
					productName = s;
				}
				else if (a_col.ColumnName.Equals("ProductCode", StringComparison.CurrentCultureIgnoreCase))
				{
					productCode = s;
				}
                else if (a_col.ColumnName.Equals("MonthsUpdates", StringComparison.CurrentCultureIgnoreCase) && s.Length > 0)
				{
					monthsUpdate = Convert.ToInt32(s, 10);
				}

                ++nCol;
			}

        }


        /// <summary>
        /// When lvi is null a new item is created, tagged with this product and appended to lv;
        /// otherwise the given item's cells are set in place and its Tag and position are left as
        /// they are.
        /// </summary>
        public void FillListView(ListView lv, ListViewItem lvi)
        {
            bool bNewEntry = false;

            if (lvi == null)
            {
                lvi = new ListViewItem("");
                bNewEntry = true;
            }

            // Each value is paired with the key of its column; the column lookup itself happens in
            // FSUtils.SetCell.
            FSUtils.SetCell(lv, lvi, productId, "ProductID");
            FSUtils.SetCell(lv, lvi, productCode, "ProductCode");
            FSUtils.SetCell(lv, lvi, productName, "ProductName");

            // Only a newly created item is tagged and added, so an item that was passed in is not
            // added to the list a second time.
            if (bNewEntry)
            {
                lvi.Tag = this;
                lv.Items.Add(lvi);
            }
        }


        /// <summary>
        /// Returns true only when exactly one Products row has this ProductID; the update rows
        /// loaded afterwards may be zero and the result is still true.
        /// </summary>
        public bool LoadFromDatabase(string product, SQLiteConnection sqlconn)
        {
            if (sqlconn != null)
            {
				string cmd = "SELECT * FROM Products WHERE ProductID=@ProductID;";
				SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd, sqlconn);
				adapter.SelectCommand.Parameters.AddWithValue("@ProductID", product);
				DataSet tables = new DataSet();

				int numRows = adapter.Fill(tables);

				if(numRows == 1)
				{
					ReadFromTable(tables.Tables[0], 0);

                    // Cleared before reloading so that calling this again does not append
                    // duplicate update rows.
                    updates.Clear();
                    // Selects the rows where this product is the update (UpdateID), the same rows
                    // that DeleteUpdates removes.
                    cmd = "SELECT * FROM Updates WHERE UpdateID=@UpdateID;";
                    adapter = new SQLiteDataAdapter(cmd, sqlconn);
                    adapter.SelectCommand.Parameters.AddWithValue("@UpdateID", product);
                    tables = new DataSet();

                    numRows = adapter.Fill(tables);

                    if (numRows > 0)
				    {
                        for (int i = 0; i < numRows; i++)
				        {
						    FSProductUpdate update = new FSProductUpdate();
						    update.ReadFromTable(tables.Tables[0], i);
						    updates.Add(update);
					    }
                    }

					return true;
				}

			}

            return false;
        }


        /// <summary>
        /// Queries by the productId field, so the product must be loaded or its ID set first;
        /// returns an empty list, not null, when there is no connection or no row.
        /// </summary>
        public List<string> LoadBundledProducts(SQLiteConnection sqlconn)
        {
            List<string> bundledProducts = new List<string>();

            if (sqlconn != null)
            {
                string cmd = "SELECT IncludedProduct FROM CompositeProducts WHERE ProductID=@ProductID;";
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd, sqlconn);
                adapter.SelectCommand.Parameters.AddWithValue("@ProductID", productId);
                DataSet tables = new DataSet();

                int numRows = adapter.Fill(tables);

                if (numRows > 0)
                {
                    for (int i = 0; i < numRows; i++)
                    {
						// Column 0 is IncludedProduct, the only column the query selects.
						string prod = tables.Tables[0].Rows[i][0].ToString();
						bundledProducts.Add(prod);
                    }
                }
            }

            return bundledProducts;
        }



        /// <summary>
        /// Returns the ProductUpdated value for this product as an update, or null when there is no
        /// connection or the count of matching rows is not exactly one.
        /// </summary>
        public string LoadUpdate(SQLiteConnection sqlconn)
        {
            if (sqlconn != null)
            {
                string cmd = "SELECT ProductUpdated FROM Updates WHERE UpdateID=@UpdateID;";
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd, sqlconn);
                adapter.SelectCommand.Parameters.AddWithValue("@UpdateID", productId);
                DataSet tables = new DataSet();

                int numRows = adapter.Fill(tables);

				if(numRows == 1)
				{
					return tables.Tables[0].Rows[0][0].ToString();
				}

            }

            return null;
        }






        public bool Update(FSProduct oldData, SQLiteConnection sqlconn)
        {
            string sqlFields = "";

            if (oldData == null)
            {
                return false;
            }

            bool bCodeChanged = productCode != oldData.productCode;
            if (bCodeChanged)
            {
                // The separator goes in only when an earlier field was already added, so the list
                // never starts with a comma.
                if (sqlFields.Length > 0)
                {
                    sqlFields += ", ";
                }
                sqlFields += "\"ProductCode\" = @ProductCode";
            }


            bool bNameChanged = productName != oldData.productName;
            if (bNameChanged)
            {
                if (sqlFields.Length > 0)
                {
                    sqlFields += ", ";
                }
                sqlFields += "\"ProductName\" = @ProductName";
            }


            if (monthsUpdate != oldData.monthsUpdate)
            {
                if (sqlFields.Length > 0)
                {
                    sqlFields += ", ";
                }
                // MonthsUpdates is written into the text as an integer literal, so it has no
                // parameter; -1 gives "MonthsUpdates" = -1.
                sqlFields += "\"MonthsUpdates\" = " + monthsUpdate + "";
            }

            if (sqlFields.Length == 0)
            {
                return true;
            }

            // Generate the command and apply the changes
            string cmd = "UPDATE Products SET " + sqlFields + " WHERE ProductID=@ProductID;";

            SQLiteCommand command = new SQLiteCommand(cmd, sqlconn);
            // Parameters are added only for placeholders that appear in the SET list, and
            // @ProductID is always needed for the WHERE clause.
            if (bCodeChanged)
            {
                command.Parameters.AddWithValue("@ProductCode", productCode);
            }
            if (bNameChanged)
            {
                command.Parameters.AddWithValue("@ProductName", productName);
            }
            command.Parameters.AddWithValue("@ProductID", productId);

            // Succeeds only if exactly one row was affected; an unknown ProductID affects none and
            // gives false.
            return (command.ExecuteNonQuery() == 1);

        }



        public bool Insert(SQLiteConnection sqlconn)
        {
            string sqlFields = "INSERT INTO Products (\"ProductID\"";
            string sqlValues = ") VALUES(@ProductID";
            

            if (productCode.Length > 0)
            {
                sqlFields += ", \"ProductCode\"";
                sqlValues += ", @ProductCode";
            }

            if (productName.Length > 0)
            {
                sqlFields += ", \"ProductName\"";
                sqlValues += ", @ProductName";
            }


            sqlFields += ", \"MonthsUpdates\"";
            sqlValues += ", " + monthsUpdate.ToString();


            // Generate the command and apply the changes
            string cmd = sqlFields + sqlValues + ");";

            SQLiteCommand command = new SQLiteCommand(cmd, sqlconn);
            command.Parameters.AddWithValue("@ProductID", productId);
            // These conditions must match the ones above so that each placeholder in the text has
            // a parameter.
            if (productCode.Length > 0)
            {
                command.Parameters.AddWithValue("@ProductCode", productCode);
            }
            if (productName.Length > 0)
            {
                command.Parameters.AddWithValue("@ProductName", productName);
            }

            return (command.ExecuteNonQuery() == 1);

        }




        /// <summary>
        /// Records this product as an update of updateProduct: UpdateID is this product and
        /// ProductUpdated is the other one. Returns true once the insert has run, whatever row
        /// count it reports; exceptions from ExecuteNonQuery reach the caller.
        /// </summary>
        public bool AddUpdate(FSProduct updateProduct, SQLiteConnection sqlconn)
        {
            if (sqlconn != null)
            {
                // Generate the command and apply the changes
                string cmd = "INSERT INTO Updates (\"UpdateID\", \"ProductUpdated\") VALUES (@UpdateID, @ProductUpdated);";


                SQLiteCommand command = new SQLiteCommand(cmd, sqlconn);
                command.Parameters.AddWithValue("@UpdateID", this.productId);
                command.Parameters.AddWithValue("@ProductUpdated", updateProduct.productId);

                command.ExecuteNonQuery();

                return true;
            }

            return false;
        }




        /// <summary>
        /// Runs one INSERT per list entry with this product as the bundle owner; an empty list
        /// returns true without inserting anything.
        /// </summary>
        public bool AddBundleItems(List<FSProduct> bundledProducts, SQLiteConnection sqlconn)
        {
            if (sqlconn != null)
            {
                foreach (FSProduct bundledProduct in bundledProducts)
                {
                    // Generate the command and apply the changes
                    string cmd = "INSERT INTO CompositeProducts (\"ProductID\", \"IncludedProduct\") VALUES (@ProductID, @IncludedProduct);";


                    SQLiteCommand command = new SQLiteCommand(cmd, sqlconn);
                    command.Parameters.AddWithValue("@ProductID", this.productId);
                    command.Parameters.AddWithValue("@IncludedProduct", bundledProduct.productId);

                    command.ExecuteNonQuery();
                }

                return true;
            }

            return false;
        }




        /// <summary>
        /// Removes every row where this product is the update, so a later LoadFromDatabase finds an
        /// empty updates list.
        /// </summary>
        public bool DeleteUpdates(SQLiteConnection sqlconn)
        {
            if (sqlconn != null)
            {
                string cmd = "DELETE FROM Updates WHERE UpdateID=@UpdateID;";
                SQLiteCommand command = new SQLiteCommand(cmd, sqlconn);
                command.Parameters.AddWithValue("@UpdateID", productId);

                command.ExecuteNonQuery();

                return true;
            }

            return false;
        }


        /// <summary>
        /// Removes the rows where this product is the bundle owner; rows that name it as
        /// IncludedProduct are left untouched.
        /// </summary>
        public bool DeleteBundles(SQLiteConnection sqlconn)
        {
            if (sqlconn != null)
            {
                string cmd = "DELETE FROM CompositeProducts WHERE ProductID=@ProductID;";
                SQLiteCommand command = new SQLiteCommand(cmd, sqlconn);
                command.Parameters.AddWithValue("@ProductID", productId);

                command.ExecuteNonQuery();

                return true;
            }

            return false;
        }


        /// <summary>
        /// Returns false when there is no connection, when the count cannot be read, or when any
        /// purchase references the product; otherwise it deletes and returns true.
        /// </summary>
        public bool Delete(SQLiteConnection sqlconn)
        {
            if (sqlconn != null)
            {
                // First, double check that there are no references to this product in the Purchases table
                SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT COUNT(*) FROM Purchases WHERE ProductID=@ProductID;", sqlconn);
                adapter.SelectCommand.Parameters.AddWithValue("@ProductID", productId);
                DataSet tables = new DataSet();

                int numRows = adapter.Fill(tables);

				// COUNT(*) yields one row with one column, so this guard holds whenever the query
				// succeeds.
				if(numRows == 1 && tables.Tables[0].Columns.Count == 1)
				{
					int productCount = Convert.ToInt32(tables.Tables[0].Rows[0][0].ToString(), 10);

					if(productCount > 0)
					{
						return false;
					}

					// Bundle and update rows are removed before the Products row; their return
					// values are ignored.
					DeleteBundles(sqlconn);
					DeleteUpdates(sqlconn);

					string cmd = "DELETE FROM Products WHERE ProductID=@ProductID;";
					SQLiteCommand command = new SQLiteCommand(cmd, sqlconn);
					command.Parameters.AddWithValue("@ProductID", productId);

					// True is returned even when no Products row matched, because the affected-row
					// count is not checked.
					command.ExecuteNonQuery();

					return true;

				}
				
			}

            return false;
        }




        /// <summary>
        /// Returns null whenever LoadFromDatabase fails: a null connection, or zero or more than
        /// one matching product row.
        /// </summary>
        public static FSProduct FindProductInfo(string product, SQLiteConnection sqlconn)
        {
            FSProduct prod = new FSProduct();

            if (!prod.LoadFromDatabase(product, sqlconn))
            {
                return null;
            }
            else
            {
                return prod;
            }

        }




    }


}
