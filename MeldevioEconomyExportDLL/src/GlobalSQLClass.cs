using System;
using System.Collections.Generic;

namespace Meldevio.Economy.ExportDLL {

    /// <summary>
    /// The GlobalSQLClass is used to store all the advanced settings that are a user id creates
    /// within the constructor for each field. These settings are only temporary and once the
    /// database export is complete this class will be cleared. These settings help the engine determine
    /// which joins will be used and which ones will not
    /// </summary>
    public class GlobalSQLClass : ICloneable {
        private List<GlobalJoins> mGlobalJoins = new List<GlobalJoins>();

        /// <summary>
        /// FieldCollectionClass of this global class
        /// </summary>
        public FieldCollectionClass Owner_FieldCollectionClass {
            get;
            set;
        }

        /// <summary>
        /// Return a clone of this collection.
        /// </summary>
        /// <returns></returns>
        Object ICloneable.Clone() {
            // The interface clone keeps the current owner; call Clone(owner) to attach the copy to
            // another field collection.
            return Clone(Owner_FieldCollectionClass);
        }

        /// <summary>
        /// Return a clone of this collection
        /// </summary>
        /// <param name="owner">FieldCollectionClass that is going ot own this collection of joins</param>
        /// <returns></returns>
        public GlobalSQLClass Clone(FieldCollectionClass owner) {
            // MemberwiseClone copies every field by reference, so each array, string and list
            // below must be replaced or the clone would share them with this instance.
            var newClass = (GlobalSQLClass)MemberwiseClone();
            newClass.Owner_FieldCollectionClass = owner;
            // string.Copy throws on null, so GlobalPreSQL must not be set to null before cloning.
            newClass.GlobalPreSQL = string.Copy(mGlobalPreSQL);
            // Already copied by MemberwiseClone; setting it again leaves the value unchanged.
            newClass.UseGlobalJoinsType = UseGlobalJoinsType;

            // A fresh array per clause keeps edits on one export's clauses from showing up in
            // another's; a null clause array would throw here.
            newClass.GlobalWhereClause = new string[mGlobalWhereClause.Length];
            mGlobalWhereClause.CopyTo(newClass.GlobalWhereClause, 0);

            newClass.GlobalGroupByClause = new string[mGlobalGroupByClause.Length];
            mGlobalGroupByClause.CopyTo(newClass.GlobalGroupByClause, 0);

            newClass.GlobalOrderByClause = new string[mGlobalOrderByClause.Length];
            mGlobalOrderByClause.CopyTo(newClass.GlobalOrderByClause, 0);

            // Each join is cloned and given the new owner, so the copy never keeps joins that
            // still point at the source field collection.
            newClass.GlobalJoins = new List<GlobalJoins>();
            foreach (GlobalJoins oldJoin in mGlobalJoins) {
                newClass.GlobalJoins.Add(oldJoin.Clone());
                // The join just added is always the last item, so Count - 1 addresses it.
                newClass.GlobalJoins[newClass.GlobalJoins.Count - 1].Owner_FieldCollectionClass = owner;
            }
            return newClass;
        }

        /// <summary>
        /// Collection joins that will be used
        /// </summary>
        public List<GlobalJoins> GlobalJoins {
            get { return mGlobalJoins; }
            // The setter takes the given list itself, so later changes by the caller show up here.
            set { mGlobalJoins = value; }
        }

        private string mGlobalPreSQL = "";

        /// <summary>
        /// Insert the select statement needed in front of the SQL statement
        /// </summary>
        public string GlobalPreSQL {
            get { return mGlobalPreSQL; }
            set { mGlobalPreSQL = value; }
        }

        /// <summary>
        /// Clause arrays start empty rather than null so Clone can copy them without a null check.
        /// </summary>
        private string[] mGlobalWhereClause = new string[0];

        /// <summary>
        /// Additional clauses used to set up the SQL Server
        /// </summary>
        public string[] GlobalWhereClause {
            get { return mGlobalWhereClause; }
            set { mGlobalWhereClause = value; }
        }

        private string[] mGlobalGroupByClause = new string[0];

        /// <summary>
        /// Additional clauses used to set up the SQL Server
        /// </summary>
        public string[] GlobalGroupByClause {
            get { return mGlobalGroupByClause; }
            set { mGlobalGroupByClause = value; }
        }

        private string[] mGlobalOrderByClause = new string[0];

        /// <summary>
        /// Additional clauses used to set up the SQL Server
        /// </summary>
        public string[] GlobalOrderByClause {
            get { return mGlobalOrderByClause; }
            set { mGlobalOrderByClause = value; }
        }

        /// <summary>
        /// Let the engine know how to retreive the joins, this is based
        /// of the user id selection in the constructor
        /// </summary>
        public TypeLibLocal.UseJoinsTypes UseGlobalJoinsType {
            get;
            set;
        }

        private string mBaseTable = "";

        /// <summary>
        /// Holds the base table that all SQL Statements look at first
        /// </summary>
        public string BaseTable {
            get { return mBaseTable; }
            set { mBaseTable = value; }
        }
    }
}
