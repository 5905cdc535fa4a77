using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace zenvinor
{
    /// <summary>
    /// 有关sql执行命令
    /// </summary>
    public class sqlcomm
    {
        #region 执行执行查询语句
        /// <summary>
        /// 执行查询语句返回一个DataSet数据集
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public static DataSet ExDataSet(SqlConnection conn, string sqlStr)
        {
            try
            {
                if (conn != null && !string.IsNullOrEmpty(sqlStr))
                {
                    SqlCommand cmd = new SqlCommand(sqlStr, conn);
                    conn.Open();
                    DataSet ds = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Dispose();
                    conn.Close();
                    return ds;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }
        /// <summary>
        /// 执行查询语句返回一个DataSet数据集(支持参数化)
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="sqlStr">sql语句</param>
        /// <param name="param">数据库参数化字段</param>
        /// <returns></returns>
        public static DataSet ExDataSet(SqlConnection conn, string sqlStr, SqlParameter[] param)
        {
            try
            {
                if (conn != null && !string.IsNullOrEmpty(sqlStr))
                {
                    SqlCommand cmd = new SqlCommand(sqlStr, conn);
                    cmd.Parameters.AddRange(param);
                    conn.Open();
                    DataSet ds = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Dispose();
                    conn.Close();
                    return ds;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }
        /// <summary>
        /// 执行查询语句返回一个DataReader流集(适用于数据量大的情况下)
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public static SqlDataReader ExDataReader(SqlConnection conn, string sqlStr)
        {
            SqlDataReader reader = null;
            try
            {
                if (conn != null && !string.IsNullOrEmpty(sqlStr))
                {
                    SqlCommand cmd = new SqlCommand(sqlStr, conn);
                    conn.Open();
                    reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    return reader;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (conn != null && reader == null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }
        /// <summary>
        /// 执行查询语句返回一个DataReader流集(支持参数化，适用于数据量大的情况下)
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="sqlStr">sql语句</param>
        /// <param name="param">数据库参数</param>
        /// <returns></returns>
        public static SqlDataReader ExDataReader(SqlConnection conn, string sqlStr, SqlParameter[] param)
        {
            SqlDataReader reader = null;
            try
            {
                if (conn != null && !string.IsNullOrEmpty(sqlStr))
                {
                    SqlCommand cmd = new SqlCommand(sqlStr, conn);
                    cmd.Parameters.AddRange(param);
                    conn.Open();
                    reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    return reader;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (conn != null && reader == null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }
        /// <summary>
        /// 执行数据库添加,更新,删除操作
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="sqlStr">sql语句</param>
        /// <returns>返回int行数,执行失败返回-1</returns>
        public static int ExNonQuery(SqlConnection conn, string sqlStr)
        {
            SqlTransaction tran = null;
            try
            {
                if (conn != null && !string.IsNullOrEmpty(sqlStr))
                {
                    int result = 0;
                    SqlCommand cmd = new SqlCommand(sqlStr, conn);
                    conn.Open();
                    //开始返回一个事物
                    tran = conn.BeginTransaction();
                    cmd.Transaction = tran;
                    result = cmd.ExecuteNonQuery();
                    //提交
                    tran.Commit();
                    cmd.Dispose();
                    conn.Close();
                    return result;
                }
                return 0;
            }
            catch (Exception)
            {
                //如果执行失败回滚,返回-1 (与影响0行区分)
                if (tran != null)
                {
                    tran.Rollback();
                }
                return -1;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }
        /// <summary>
        /// 执行数据库添加,更新,删除操作.(支持参数化)
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="sqlStr">sql语句</param>
        /// <param name="param">数据库参数化</param>
        /// <returns>返回int行数,执行失败返回-1</returns>
        public static int ExNonQuery(SqlConnection conn, string sqlStr, SqlParameter[] param)
        {
            SqlTransaction tran = null;
            try
            {
                if (conn != null && !string.IsNullOrEmpty(sqlStr))
                {
                    int result = 0;
                    SqlCommand cmd = new SqlCommand(sqlStr, conn);
                    cmd.Parameters.AddRange(param);
                    conn.Open();
                    //开始返回一个事物
                    tran = conn.BeginTransaction();
                    cmd.Transaction = tran;
                    result = cmd.ExecuteNonQuery();
                    //提交
                    tran.Commit();
                    cmd.Dispose();
                    conn.Close();
                    return result;
                }
                return 0;
            }
            catch (Exception)
            {
                //如果执行失败回滚,返回-1 (与影响0行区分)
                if (tran != null)
                {
                    tran.Rollback();
                }
                return -1;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// 执行单条sql语句返回一个object对象
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public static object ExObject(SqlConnection conn, string sqlStr)
        {
            try
            {
                if (conn != null && !string.IsNullOrEmpty(sqlStr))
                {
                    object obj = null;
                    SqlCommand cmd = new SqlCommand(sqlStr, conn);
                    conn.Open();
                    obj = cmd.ExecuteScalar();
                    cmd.Dispose();
                    conn.Close();
                    return obj;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }
        /// <summary>
        /// 执行单条sql语句返回一个object对象(支持参数化)
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="sqlStr">sql语句</param>
        /// <param name="param">数据库参数</param>
        /// <returns></returns>
        public static object ExObject(SqlConnection conn, string sqlStr, SqlParameter[] param)
        {
            try
            {
                if (conn != null && !string.IsNullOrEmpty(sqlStr))
                {
                    object obj = null;
                    SqlCommand cmd = new SqlCommand(sqlStr, conn);
                    cmd.Parameters.AddRange(param);
                    conn.Open();
                    obj = cmd.ExecuteScalar();
                    conn.Close();
                    return obj;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }
        #endregion
        #region 分页显示数据(支持参数化)
        /// <summary>
        /// 分页显示数据
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="sqlStr">sql语句</param>
        /// <param name="size">每页记录数</param>
        /// <param name="page">页码</param>
        /// <returns></returns>
        public static DataSet Pageing(SqlConnection conn, string sqlStr, int size, int page)
        {
            try
            {
                if (conn != null && !string.IsNullOrEmpty(sqlStr))
                {
                    DataSet ds = new DataSet();
                    SqlCommand cmd = new SqlCommand(sqlStr, conn);
                    conn.Open();
                    SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                    adpt.Fill(ds, page * size, size, "table");
                    cmd.Dispose();
                    conn.Close();
                    return ds;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            } 
        }
        #endregion
        /// <summary>
        /// 备份数据库
        /// </summary>
        /// <param name="conn">conn对象</param>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public static int ExBackup(SqlConnection conn, string sqlStr)
        {
            try
            {
                if (conn != null && !string.IsNullOrEmpty(sqlStr))
                {
                    int result = 0;
                    SqlCommand cmd = new SqlCommand(sqlStr, conn);
                    conn.Open();
                    result = cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    conn.Close();
                    return result;
                }
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }  
        }
    }
}
