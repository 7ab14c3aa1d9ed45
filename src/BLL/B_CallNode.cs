/*
 * Reads the id and name of every access node from the CallNode table, ordered by id, as one table.
 */
using System;
using System.Data;

namespace EvreTix.BLL
{
    /// <summary>
    /// 访问节点
    /// </summary>
    public class B_CallNode
    {
        /// <summary>
        /// 全部节点
        /// </summary>
        public DataTable Select_All()
        {
            return SqlHelper.ExecuteTable("SELECT C_Nid, CName FROM CallNode ORDER BY C_Nid");
        }
    }
}
