CREATE FUNCTION {Name}({PrimaryKeyParameterDefinitions}) RETURNS integer AS $$
  WITH changed AS (DELETE FROM {Table} WHERE {TablePrimaryKeyCondition} RETURNING 1)
  SELECT CAST(count(*) AS integer) FROM changed
$$ LANGUAGE sql
