-- Tables of the agent's database; created when it is first opened.
CREATE TABLE IF NOT EXISTS JobBase (
    GIDD TEXT PRIMARY KEY,
    status TEXT,
    download_progress TEXT
);

CREATE TABLE IF NOT EXISTS NIXSM_JOBS (
    JOB_NAME TEXT,
    JOB_TYPE TEXT,
    JOB_XML TEXT,
    JOB_STATUS TEXT,
    TRY_COUNT INTEGER DEFAULT 0
);
