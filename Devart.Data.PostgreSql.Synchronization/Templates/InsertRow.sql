CREATE FUNCTION {Name}({ColumnParameterDefinitions}) RETURNS integer AS $$
  WITH changed AS (INSERT INTO {Table} ({TableColumns}) VALUES ({ColumnParameters}) RETURNING 1)
  SELECT CAST(count(*) AS integer) FROM changed
$$ LANGUAGE sql
