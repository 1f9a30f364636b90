/*
 * Wraps an Entity Framework ObjectContext of type D with create, query, insert, delete and save
 * helpers for one entity type T. It requires the entity set to have the same name as T's class.
 * Each insert and delete calls SaveChanges at once, while edits to entities fetched through query
 * or get are written only by save. newSession gives another entity type the same context, so both
 * share one unit of work.
 */
using System;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;

namespace PELDELIO.WEB.Library
{
    public class DataSession<D,T>
        where D : ObjectContext,new()
        where T : EntityObject
    {
        public ObjectContext db;

        public DataSession()
        {
            db = new D();
        }

        public DataSession<D,newT> newSession<newT>()
            where newT : EntityObject
        {
            // The new session's constructor still builds its own D, which is replaced here so both
            // sessions track and save through this context.
            return new DataSession<D, newT>() { db = this.db };
        }

        /// <summary>
        /// 创建一个新的DB上下文实体
        /// </summary>
        /// <returns>实体</returns>
        public T create()
        {
            // CreateObject only builds the instance; nothing is added to the context until insert.
            return db.CreateObject<T>();
        }    

        /// <summary>
        /// 获得符合条件的所有实体
        /// </summary>
        /// <returns>IQueryable(T)对象</returns>
        public IQueryable<T> query()
        {
            return db.CreateQuery<T>(typeof(T).Name);
        }

        /// <summary>
        /// 获得符合条件的所有实体
        /// </summary>
        /// <param name="lambda">Lambda表达式</param>
        /// <returns>IQueryable(T)对象</returns>
        public IQueryable<T> query(Func<T, bool> lambda)
        {
            // Because lambda is a Func and not an Expression, Where binds to the in-memory
            // Enumerable overload, so the whole set is read and filtered client-side.
            return query().Where(lambda).AsQueryable<T>();
        }

        /// <summary>
        /// 根据表格的ID键取一个实体
        /// </summary>
        /// <param name="id">表ID</param>
        /// <returns>实体对象 或 null</returns>
        public T getByID(string id)
        {
            // The concrete context D must expose a public method named get_ followed by T's name
            // that accepts the id; GetMethod returns null when there is none.
            var method = db.GetType().GetMethod("get_" + typeof(T).Name);
            return (T)method.Invoke(db, new object[] { id });
        }

        /// <summary>
        /// 根据条件取一个实体
        /// </summary>
        /// <param name="lambda">Lambda表达式</param>
        /// <returns>实体对象 或 null</returns>
        public T get(Func<T, bool> lambda)
        {
            return query().Where(lambda).SingleOrDefault();
        }

        /// <summary>
        /// 在Get的基础上取得对象 若不存在创建一个
        /// </summary>
        /// <param name="lambda">Lambda表达式</param>
        /// <returns></returns>
        public T tryGet(Func<T, bool> lambda)
        {
            // Zero matches and several matches both yield a fresh unsaved entity; only an exact
            // single match is fetched again through get.
            if (1 != query(lambda).Count()) return this.create();
            return this.get(lambda);
        }

        /// <summary>
        /// 向该类型对应的表格插入一个实体
        /// </summary>
        /// <param name="t">添加的实体</param>
        /// <returns>从数据库取出的实体</returns>
        public T insert(T t)
        {
            db.AddObject(typeof(T).Name, t);
            db.SaveChanges();
            return t;
        }

        /// <summary>
        /// 向该类型对应的表格添加实体
        /// </summary>
        /// <param name="t">添加的实体的list数据集</param>
        /// <returns>从数据库导出的Linq List</returns>
        public System.Collections.Generic.List<T> insert(System.Collections.Generic.List<T> t)
        {
            foreach (T item in t)
            {
                db.AddObject(typeof(T).Name, item);
            }
            // One SaveChanges call covers every added item.
            db.SaveChanges();
            return t;
        }

        /// <summary>
        /// 在该类型对应的表格中删除一个实体
        /// </summary>
        /// <param name="t">要删除的实体</param>
        public void delete(T t)
        {
            db.DeleteObject(t);
            db.SaveChanges();
        }

        /// <summary>
        /// 在该类型对应的表格中删除匹配该条件的实体列表
        /// </summary>
        /// <param name="lambda">实体匹配Lambda表达式</param>
        public void delete(Func<T, bool> lambda)
        {
            foreach (T item in query(lambda))
            {
                db.DeleteObject(item);
            }
            db.SaveChanges();
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void save()
        {
            db.SaveChanges();
        }
    }
}
