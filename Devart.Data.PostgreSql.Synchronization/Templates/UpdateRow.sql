CREATE FUNCTION {Name}({ColumnParameterDefinitions}) RETURNS integer AS $$
  WITH changed AS (UPDATE {Table} SET {TableUpdateColumns} WHERE {TablePrimaryKeyCondition} RETURNING 1)
  SELECT CAST(count(*) AS integer) FROM changed
$$ LANGUAGE sql
